// Stands in for the Unity engine: UnityEngine.UI.Image and RawImage (what they show is kept, nothing is drawn).
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        // The native size of the sprite is the size of its texture.
        public override void SetNativeSize()
        {
            if (sprite != null && sprite.texture != null)
                rectTransform.sizeDelta = new Vector2(sprite.texture.width, sprite.texture.height);
        }

        protected internal override string DumpState()
        {
            return sprite == null ? null : "sprite=" + sprite.name;
        }
    }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }

        protected internal override string DumpState()
        {
            return texture == null ? null : "texture=" + texture.name;
        }
    }
}
