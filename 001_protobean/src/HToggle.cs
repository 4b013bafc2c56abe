using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A standard toggle that has an on / off state.
/// </summary>
public class HToggle : Selectable, IPointerClickHandler, ISubmitHandler, ICanvasElement, IComparer<HToggle>, IComparable<HToggle>
{
    public Text label;

    public Color showColor;
    public Color selectColor;

    /// <summary>
    /// Graphic affected by the toggle.
    /// </summary>
    public Graphic graphic;

    public enum ToggleTransition
    {
        None = 0,
        Fade = 1,
    }

    /// <summary>
    /// Transition mode for the toggle.
    /// </summary>
    public ToggleTransition toggleTransition = ToggleTransition.Fade;

    /// <summary>
    /// Function definition for a button click event.
    /// </summary>
    [Serializable]
    public class ToggleEvent : UnityEvent<bool, GameObject> {}

    /// <summary>
    /// UnityEvent that is triggered when the state of the Toggle is changed.
    /// </summary>
    public ToggleEvent onValueChanged = new ToggleEvent();

    [SerializeField]
    private HToggleGroup m_Group;

    /// <summary>
    /// Group the toggle belongs to.
    /// </summary>
    public HToggleGroup group
    {
        get { return m_Group; }
        // The setter unregisters from the old group before storing the new one. Turning on here
        // only happens if the toggle is on and active.
        set
        {
            // Only register to the new group if this Toggle is active.
            SetToggleGroup(value, true);
            PlayEffect(true);
        }
    }

    [FormerlySerializedAs("m_IsActive")]
    [Tooltip("Is the toggle currently on or off?")]
    [SerializeField]
    private bool m_IsOn;

    /// <summary>
    /// Rebuilds the visual state of the Toggle.
    /// </summary>
    /// <param name="executing">Current execution phase</param>
    public virtual void Rebuild(CanvasUpdate executing)
    {
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Only register to the toggle group if this Toggle is active.
        SetToggleGroup(m_Group, false);
        PlayEffect(true);
    }

    protected override void OnDisable()
    {
        // Unregisters without clearing m_Group, so OnEnable re-registers with the same group.
        SetToggleGroup(null, false);            
        base.OnDisable();
    }

    private void SetToggleGroup(HToggleGroup newGroup, bool setMemberValue)
    {
        // Sometimes IsActive returns false in OnDisable so don't check for it.
        // Rather remove the toggle too often than too little.
        var oldGroup = m_Group;
        if (m_Group != null)
            m_Group.UnregisterToggle(this);

        if (setMemberValue)
            m_Group = newGroup;

        // Only register to the new group if this Toggle is active.
        if (m_Group != null && IsActive())
            m_Group.RegisterToggle(this);

        // If we are the new group, turn on
        if (newGroup != null && newGroup != oldGroup && isOn && IsActive())
            m_Group.NotifyToggleOn(this);
    }

    /// <summary>
    /// Whether the toggle is currently on or off.
    /// </summary>
    public bool isOn
    {
        get
        {
            return m_IsOn;
        }

        set
        {
            Set(value);
        }
    }

    /// <summary>
    /// Set the value of isOn impact effect
    /// </summary>
    /// <param name="value"></param>
    void Set(bool value)
    {
        Set(value, true);
    }

    /// <summary>
    /// Set isOn
    /// </summary>
    /// <param name="value">new value </param>
    /// <param name="sendCallback">Whether to send the message</param>
    void Set(bool value, bool sendCallback)
    {
        // The label colour is updated before the early-return check, so it is refreshed even when
        // the value is unchanged.
        if (label != null)
        {
            if (value)
            {
                label.color = selectColor;
            }
            else
            {
                label.color = showColor;
            }
        }
        
            // Outside a group or while inactive, m_IsOn takes the value at once, and the effect and
            // callback run even when it is unchanged.
            if (m_Group != null && IsActive())
        {
            if (m_IsOn == value)
            {
                return;
            }
            else
            {
                m_IsOn = value;
            }

            // if we are in a group and set to true, do group logic
            if (m_IsOn || !m_Group.AnyTogglesOn())
            {
                m_Group.NotifyToggleOn(this);
            }
        }
        else
        {
            m_IsOn = value;
        }
        // Play the appropriate effect.
        PlayEffect(toggleTransition == ToggleTransition.None);

        if (sendCallback)
        {
            // In a group, the callback only fires after a real change, because of the early return
            // above.
            onValueChanged.Invoke(m_IsOn, this.gameObject);
        }
    }

    /// <summary>
    /// Clears the state without the group and without a callback. Group code can call this to turn
    /// siblings off silently.
    /// </summary>
    public void SetUnChoose()
    {
        if (label != null)
        {
            label.color = showColor;
        }
        // Play the appropriate effect.
        m_IsOn = false;
        PlayEffect(toggleTransition == ToggleTransition.None);
    }

    /// <summary>
    /// Play the effect associated with this toggle
    /// we can see this visual effect isOn being true or false
    /// </summary>
    /// <remarks> In this example, you need to set the Graphic Reference to a child object (Checkmark) within the toggle component </remarks>
    /// <param name="instant">Whether the graphic component should fade 
    /// instantly or use the delay of the Fade</param>
    public void PlayEffect(bool instant)
    {
        if (graphic == null)
            return;

        graphic.CrossFadeAlpha(m_IsOn ? 1f : 0f, instant ? 0f : 0.1f, true);
        // An off checkmark is deactivated at once, so the fade-out is not visible.
        graphic.gameObject.SetActive(m_IsOn);
    }
    /// <summary>
    /// Set isOn impact effect
    /// </summary>
    public void SetGraphic(bool show)
    {
        graphic.CrossFadeAlpha(show ? 1f : 0f, toggleTransition == ToggleTransition.None ? 0f : 0.1f, true);
    }
    /// <summary>
    /// Play the appropriate effect. if the scale is zero, catch up the fixed scale
    /// </summary>
    protected override void Start()
    {
        // Forces scale 1. This overrides Selectable.Start without calling base.
        gameObject.transform.localScale = Vector3.one;
        PlayEffect(true);
    }

    private void InternalToggle()
    {
        if (!IsActive() || !IsInteractable()) return;

        isOn = !isOn;
    }

    /// <summary>
    /// Handling OnPointerClick from IPointerClickHandler.
    /// </summary>
    /// <param name="eventData"></param>
    public virtual void OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left) return;

        if(!isOn)
        {
            InternalToggle();
        }
        else
        {
            // Clicking an already on toggle turns it on again in the group unless isTabList is
            // set. Its state does not change.
            if (m_Group != null && IsActive() && !m_Group.isTabList)
            {
                m_Group.NotifyToggleOn(this);
            }
        }
    }

    /// <summary>
    /// Handling OnSubmit from ISubmitHandler.
    /// </summary>
    /// <param name="eventData"></param>
    public virtual void OnSubmit(BaseEventData eventData)
    {
        InternalToggle();
    }
    /// <summary>
    /// from IComparer interface
    /// </summary>
    /// <param name="item1"></param>
    /// <param name="item2"></param>
    /// <returns></returns>
    public int Compare(HToggle item1, HToggle item2)
    {
        // Ordered by world x, then y, both ascending. Exact float equality decides ties.
        if (item1.transform.position.x > item2.transform.position.x)
        {
            return 1;
        }
        else if (item1.transform.position.x == item2.transform.position.x)
        {
            if (item1.transform.position.y > item2.transform.position.y)
            {
                return 1;
            }
            else if (item1.transform.position.y == item2.transform.position.y)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// from IComparable interface
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public int CompareTo(HToggle item)
    {
        return Compare(this, item);
    }

    public void LayoutComplete()
    {

    }

    public void GraphicUpdateComplete()
    {

    }
}
