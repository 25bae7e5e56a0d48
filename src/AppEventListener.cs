/// <summary>
/// A listener of AppEventDispatcher, called with the event it was added for.
/// </summary>
public delegate void AppEventListener<TEvent>(TEvent evt) where TEvent : AppEvent;
