// Stands in for the Unity engine: UnityEngine.UI.InputField (the text typed into it is kept).
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text { get; set; } = "";

        protected internal override string DumpState()
        {
            return "input=\"" + text + "\"";
        }
    }
}
