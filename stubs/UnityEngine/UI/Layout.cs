// Stands in for the Unity engine: the UI layout components and LayoutRebuilder. Their settings are kept; there is
// no layout pass, so sizes stay as the code set them.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : UIBehaviour
    {
        public float spacing { get; set; }

        public bool childForceExpandWidth { get; set; } = true;

        public bool childForceExpandHeight { get; set; } = true;

        public bool childControlWidth { get; set; } = true;

        public bool childControlHeight { get; set; } = true;
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
    }

    public class GridLayoutGroup : UIBehaviour
    {
    }

    public class LayoutElement : UIBehaviour
    {
        public float minWidth { get; set; } = -1f;

        public float minHeight { get; set; } = -1f;
    }

    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
