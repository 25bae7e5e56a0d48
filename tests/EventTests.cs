/*
 * Checks Reg.EventDispatcher, whose listeners are keyed by event type and event class, and
 * EventManager, whose actions are keyed by an EventsType value. Listeners are removed once a test
 * has counted its calls.
 */
using System.Collections.Generic;
using Xunit;

public class EventTests
{
    [Fact]
    public void TypedListenersGetTheirEventsAndRemovedOnesDoNot()
    {
        var got = new List<string>();
        AppEventListener<AppEvent<string>> listener = e => got.Add(e.Data);
        Reg.EventDispatcher.AddEventListener(AppEventType.SET_ISON, listener);
        Reg.EventDispatcher.DispatchEventWith(AppEventType.SET_ISON, "on");
        Reg.EventDispatcher.RemoveEventListener(AppEventType.SET_ISON, listener);
        Reg.EventDispatcher.DispatchEventWith(AppEventType.SET_ISON, "after");

        Assert.Equal(new[] { "on" }, got);
    }

    [Fact]
    public void AListenerOfAnotherEventTypeIsSkipped()
    {
        int calls = 0;
        AppEventListener<AppEvent<int>> listener = e => calls++;
        Reg.EventDispatcher.AddEventListener(AppEventType.HORIZONTAL_PLANE, listener);
        // Only the dispatch carrying an int reaches the AppEvent<int> listener. The one with no
        // data and the one with a float are skipped, so calls ends at 1.
        Reg.EventDispatcher.DispatchEvent(AppEventType.HORIZONTAL_PLANE);
        Reg.EventDispatcher.DispatchEventWith(AppEventType.HORIZONTAL_PLANE, 3f);
        Reg.EventDispatcher.DispatchEventWith(AppEventType.HORIZONTAL_PLANE, 3);
        // The generic overload removes this type's listeners of that event class without being
        // given the delegate.
        Reg.EventDispatcher.RemoveEventListener<AppEvent<int>>(AppEventType.HORIZONTAL_PLANE);

        Assert.Equal(1, calls);
    }

    [Fact]
    public void EventManagerCallsEachListenerOfThatKindOnly()
    {
        int wins = 0, bees = 0;
        System.Action win = () => wins++;
        EventManager.Instance.AddListenEvent(EventsType.GAME_WIN, win);
        Singleton<EventManager>.Instance.AddListenEvent(EventsType.BEE_START, () => bees++);
        EventManager.Instance.InvokingEvent(EventsType.GAME_WIN);
        EventManager.Instance.RemoveListenEvent(EventsType.GAME_WIN, win);
        EventManager.Instance.InvokingEvent(EventsType.GAME_WIN);

        Assert.Equal(1, wins);
        Assert.Equal(0, bees);
    }
}
