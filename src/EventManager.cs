using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Game events without data: listeners are added per kind and all called when that kind is
/// invoked.
/// </summary>
public class EventManager : Singleton<EventManager>
{
    private Dictionary<EventsType, Action> _events = new Dictionary<EventsType, Action>();

    public EventManager()
    {
        // Every scene load passes the engine's sceneLoaded: each one is a scene entry.
        SceneManager.sceneLoaded += (scene, mode) => InvokingEvent(EventsType.SCENE_ENTER);
    }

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
