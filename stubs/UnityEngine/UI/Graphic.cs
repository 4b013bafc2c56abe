// Stands in for the Unity engine: UnityEngine.UI.Graphic, the base of the drawn UI components, and the canvas
// rebuild types. Nothing is drawn: a graphic keeps its colour and material.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum CanvasUpdate
    {
    }

    public interface ICanvasElement
    {
        void Rebuild(CanvasUpdate executing);

        void LayoutComplete();

        void GraphicUpdateComplete();
    }

    public class VertexHelper
    {
        public void Clear() { }
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;

        public Material material { get; set; }

        // Text asks it for its font atlas; the stand-in's fonts have none.
        public Texture mainTexture
        {
            get { return null; }
        }

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }

        // There is no renderer whose alpha the fade would change.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }

        public virtual void SetNativeSize() { }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }
}
