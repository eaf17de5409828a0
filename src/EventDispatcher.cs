using System.Collections.Generic;

/// <summary>
/// Panels and managers listen for an event by its name (EventNameList) and are called, in the
/// order they began to listen, each time some other part of the game raises it.
/// </summary>
public class EventDispatcher
{
    public delegate void EventHandler(object obj);

    public static EventDispatcher instance = new EventDispatcher();

    private Dictionary<string, EventHandler> m_dicHandlers = new Dictionary<string, EventHandler>();

    /// <summary>
    /// A handler already listening is not added a second time, so it is called once an event.
    /// </summary>
    public void AddEventListener(string eventName, EventHandler handler)
    {
        EventHandler handlers;
        m_dicHandlers.TryGetValue(eventName, out handlers);
        m_dicHandlers[eventName] = handlers - handler + handler;
    }

    public void RemoveEventListener(string eventName, EventHandler handler)
    {
        EventHandler handlers;
        if (m_dicHandlers.TryGetValue(eventName, out handlers))
        {
            m_dicHandlers[eventName] = handlers - handler;
        }
    }

    /// <summary>
    /// Calls the listeners of the moment; one that stops or starts listening meanwhile does not
    /// change this call.
    /// </summary>
    public void InvokeEvent(string eventName, object obj = null)
    {
        EventHandler handlers;
        if (m_dicHandlers.TryGetValue(eventName, out handlers) && handlers != null)
        {
            handlers(obj);
        }
    }
}
