/*
 * Turns UGUI pointer, selection, drag and scroll callbacks into delegate fields that callers
 * assign, one per event. Get reuses or adds the component and overwrites its sound and click-delay
 * settings on every call. A click can play a sound through AudioManager and can be throttled by a
 * ButtonEvent cooldown on the same object; other events simply forward when their delegate is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventTriggerListener : EventTrigger
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void VoidPointerEventData(PointerEventData eventData);
	public delegate void VoidVectorDelegate(GameObject go, PointerEventData eventData);

	public VoidDelegate onClick;
	public VoidDelegate onDown;
	public VoidVectorDelegate onVectorDown;
	public VoidDelegate onEnter;
	public VoidDelegate onExit;
	public VoidDelegate onUp;
	public VoidDelegate onSelect;
	public VoidDelegate onUpdateSelect;

	public VoidPointerEventData onEndDrag;
	public VoidPointerEventData onDrag;
	public VoidPointerEventData onBeginDrag;
	public VoidPointerEventData onScroll;
	public VoidPointerEventData onInitializePotentialDrag;
	/// <summary>
	/// A value of 0 lets every click through; a positive value is the cooldown, in seconds, between
	/// accepted clicks.
	/// </summary>
	public float isDelayClickTime = 0;
	public string auidioUrl;

	static public EventTriggerListener Get(GameObject go, string nowAuidioUrl = "", float isDelayClickTime = 0f, bool isDrag = true)
	{
		EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
		if (listener == null) 
		{
				listener = go.AddComponent<EventTriggerListener>();
		}

		listener.auidioUrl = nowAuidioUrl;
		listener.isDelayClickTime = isDelayClickTime;
		return listener;
	}

	public override void OnPointerClick(PointerEventData eventData)
	{
		if (onClick != null) 
		{
			// The sound plays only when onClick is set and before the delay check, so a throttled
			// click still plays it.
			if (!string.IsNullOrEmpty (auidioUrl)) {
				AudioManager.ins.Play (auidioUrl);
			}

			/********控制按钮多次点击事件********/
			if (isDelayClickTime == 0) {
				onClick (gameObject);
			} else if (isDelayClickTime > 0) {
				// Example with a delay of 0.5: the first click fires and locks ButtonEvent for 0.5
				// seconds, clicks within that time are dropped, and the next click after it fires
				// again. A negative delay matches neither branch, so onClick never runs.
				ButtonEvent button = gameObject.GetComponent<ButtonEvent> ();
				if (button == null) {
					button = gameObject.AddComponent<ButtonEvent> ();
				}
				if (button.isClick) { //获取点击状态
					onClick (gameObject);
					button.isClick = false; //让点击状态失效
					button.delayClickTime = isDelayClickTime; //延迟生效
				}
			}
			/********控制按钮多次点击事件********/
		}
	}

    /// <summary>
    /// Both down delegates fire when set: onDown receives the object, and onVectorDown receives the
    /// object and the event data.
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData){
    	if (onDown != null)
			onDown(gameObject);
		if (onVectorDown != null)
			onVectorDown (gameObject, eventData);
    }

	public override void OnPointerEnter(PointerEventData eventData)
	{
		if (onEnter != null) onEnter(gameObject);
	}

	public override void OnPointerExit(PointerEventData eventData)
	{
		if (onExit != null) onExit(gameObject);
	}

	public override void OnPointerUp(PointerEventData eventData){
		if (onUp != null) onUp(gameObject);
}

	public override void OnSelect(BaseEventData eventData){
		if (onSelect != null) onSelect(gameObject);
	}

	public override void OnUpdateSelected(BaseEventData eventData){
		if (onUpdateSelect != null) onUpdateSelect(gameObject);
	}

	public override void OnEndDrag(PointerEventData eventData)
	{
		if (onEndDrag != null) {
			onEndDrag (eventData);
		}
	}
	public override void OnDrag(PointerEventData eventData)
	{
		if (onDrag != null) {
			onDrag (eventData);
		}
	}
	public override void OnBeginDrag(PointerEventData eventData)
	{
		if (onBeginDrag != null) {
			onBeginDrag (eventData);
		}
	}
	public override void OnScroll(PointerEventData eventData){
		if (onScroll != null) {
			onScroll (eventData);
		}
	}

	public override void OnInitializePotentialDrag(PointerEventData eventData){
		if (onInitializePotentialDrag != null)
		{
			onInitializePotentialDrag(eventData);
		}
	}
}
