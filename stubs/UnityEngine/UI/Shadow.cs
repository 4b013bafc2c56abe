// Stands in for the Unity engine: UnityEngine.UI.Shadow and Outline (the effect colour is kept, nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Shadow : UIBehaviour
    {
        public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);
    }

    public class Outline : Shadow
    {
    }
}
