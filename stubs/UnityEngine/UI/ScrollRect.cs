// Stands in for the Unity engine: UnityEngine.UI.ScrollRect and Scrollbar (settings and scroll position are kept;
// nothing is laid out).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
    }

    public class ScrollRect : UIBehaviour
    {
        public RectTransform content { get; set; }

        public bool horizontal { get; set; } = true;

        public bool vertical { get; set; } = true;

        public Scrollbar horizontalScrollbar { get; set; }

        public Scrollbar verticalScrollbar { get; set; }

        // 0 is the bottom, 1 the top.
        public float verticalNormalizedPosition { get; set; } = 1f;
    }
}
