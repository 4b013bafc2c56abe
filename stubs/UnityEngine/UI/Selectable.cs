// Stands in for the Unity engine: UnityEngine.UI.Selectable and Button.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // A selectable takes the press (down and up), so a click on it is its own and not a parent's.
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public enum Transition
        {
            ColorTint,
            Animation,
        }

        public Transition transition { get; set; }

        public bool interactable { get; set; } = true;

        public virtual bool IsInteractable()
        {
            return interactable;
        }

        // There is no visual state (pressed, selected) to change.
        public virtual void OnPointerDown(PointerEventData eventData) { }

        public virtual void OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // A left click on an active, interactable button invokes onClick.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            onClick.Invoke();
        }

        protected internal override string DumpState()
        {
            return interactable ? null : "interactable=false";
        }
    }
}
