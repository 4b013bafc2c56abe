// Stands in for the Unity engine: UnityEngine.UI.Toggle and ToggleGroup.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();

        internal bool m_IsOn;
        ToggleGroup m_Group;

        // An active toggle is a member of its group; a toggle that is on turns the others of the group off.
        public ToggleGroup group
        {
            get { return m_Group; }
            set
            {
                if (m_Group != null) m_Group.toggles.Remove(this);
                m_Group = value;
                JoinGroup();
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value); }
        }

        void JoinGroup()
        {
            if (m_Group == null || !IsActive() || m_Group.toggles.Contains(this)) return;
            m_Group.toggles.Add(this);
            if (m_IsOn) m_Group.TurnOthersOff(this);
        }

        // onValueChanged fires only on a change. In a group the last toggle that is on stays on.
        void Set(bool value)
        {
            if (m_IsOn == value) return;
            // This stub's ToggleGroup has no allowSwitchOff setting, so the last toggle that is on
            // in a group can never be turned off by Set; in Unity that holds only while
            // allowSwitchOff is false, its default, and setting it true lets the last toggle
            // switch off.
            if (!value && m_Group != null && m_Group.toggles.Contains(this) && !m_Group.AnyOtherOn(this)) return;
            m_IsOn = value;
            if (value && m_Group != null && m_Group.toggles.Contains(this)) m_Group.TurnOthersOff(this);
            onValueChanged.Invoke(value);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            JoinGroup();
        }

        protected override void OnDisable()
        {
            if (m_Group != null) m_Group.toggles.Remove(this);
            base.OnDisable();
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
            isOn = !isOn;
        }

        protected internal override string DumpState()
        {
            return "isOn=" + (m_IsOn ? "true" : "false") + (interactable ? "" : " interactable=false");
        }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        internal bool AnyOtherOn(Toggle toggle)
        {
            return toggles.Exists(t => t != toggle && t.isOn);
        }

        internal void TurnOthersOff(Toggle toggle)
        {
            foreach (Toggle t in toggles.ToArray())
                if (t != toggle) t.isOn = false;
        }
    }
}
