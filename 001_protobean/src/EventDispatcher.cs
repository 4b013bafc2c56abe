using System;
using System.Collections.Generic;

/// <summary>
/// Listener lists by event type, for Loader and QueueLoader.
/// </summary>
public class EventDispatcher
{
    private Dictionary<string, List<Action<UEvent>>> listeners = new Dictionary<string, List<Action<UEvent>>>();

    public void AddEventListener(string type, Action<UEvent> listener)
    {
        if (!listeners.ContainsKey(type))
        {
            listeners[type] = new List<Action<UEvent>>();
        }
        if (listeners[type].IndexOf(listener) == -1)
        {
            listeners[type].Add(listener);
        }
    }

    /// <summary>
    /// null removes the listeners of every type.
    /// </summary>
    public void removeEventListeners(string type = null)
    {
        if (type == null)
        {
            listeners.Clear();
        }
        else
        {
            listeners.Remove(type);
        }
    }

    /// <summary>
    /// Listeners run in the order added; one that is added or removed during the dispatch does not
    /// change who hears this event. Events do not bubble: there is no display list to climb.
    /// </summary>
    public void dispatchEventWith(string type, bool bubbles = false, object data = null)
    {
        if (!listeners.ContainsKey(type))
        {
            return;
        }
        UEvent ue = new UEvent(type, data);
        foreach (Action<UEvent> listener in listeners[type].ToArray())
        {
            listener(ue);
        }
    }
}
