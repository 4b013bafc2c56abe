// Stands in for the Unity engine: the event data the EventSystem hands to the handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
        }

        public InputButton button { get; set; }

        // Screen position of the pointer.
        public Vector2 position { get; set; }
    }
}
