// Stands in for the Unity engine: UnityEngine.UI.Text (the string and its font settings are kept, nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        public string text { get; set; } = "";

        public Font font { get; set; }

        public int fontSize { get; set; } = 14;

        public TextAnchor alignment { get; set; }

        protected internal override string DumpState()
        {
            return "text=\"" + text + "\"";
        }
    }
}
