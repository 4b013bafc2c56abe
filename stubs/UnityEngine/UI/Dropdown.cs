// Stands in for the Unity engine: UnityEngine.UI.Dropdown (the chosen option's index and its change event).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }

        int m_Value;

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        // The index of the chosen option; onValueChanged fires when it changes (the player picks from the list).
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }

        protected internal override string DumpState()
        {
            return "value=" + m_Value;
        }
    }
}
