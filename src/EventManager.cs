using System;
using System.Collections.Generic;

/// <summary>
/// Game events without data: listeners are added per kind and all called when that kind is
/// invoked.
/// </summary>
public class EventManager : Singleton<EventManager>
{
    private Dictionary<EventsType, Action> _events = new Dictionary<EventsType, Action>();

    public void AddListenEvent(EventsType type, Action action)
    {
        Action del;
        _events.TryGetValue(type, out del);
        _events[type] = del + action;
    }

    public void RemoveListenEvent(EventsType type, Action action)
    {
        Action del;
        if (_events.TryGetValue(type, out del))
        {
            _events[type] = del - action;
        }
    }

    public void InvokingEvent(EventsType type)
    {
        Action del;
        if (_events.TryGetValue(type, out del) && del != null)
        {
            del();
        }
    }
}
