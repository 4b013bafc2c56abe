/*
 * Forwards UGUI drag events to delegate fields that callers assign. Get returns the object's
 * existing listener or adds one, and it overwrites auidioUrl on every call. Each handler does
 * nothing while its delegate is null.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EventDragListener : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IEndDragHandler, IDragHandler
{
	public delegate void VoidDelegate (GameObject go);
	public delegate void VoidPointerEventData(PointerEventData eventData);

	public VoidPointerEventData onEndDrag;
	public VoidPointerEventData onDrag;
	public VoidPointerEventData onBeginDrag;
	public string auidioUrl;

	/// <summary>
	/// Calling Get again on the same object reuses the component, so delegates set earlier stay in
	/// place.
	/// </summary>
	static public EventDragListener Get(GameObject go, string nowAuidioUrl = "")
	{
		EventDragListener listener = go.GetComponent<EventDragListener>();
		if (listener == null)
		{
			listener = go.AddComponent<EventDragListener>();
		}
		listener.auidioUrl = nowAuidioUrl;
		return listener;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (onEndDrag != null) {
			onEndDrag (eventData);
		}
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (onDrag != null) {
			onDrag (eventData);
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (onBeginDrag != null) {
			onBeginDrag (eventData);
		}
	}
}
