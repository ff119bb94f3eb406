/*
 * Carries one EventData in events, assigned by Create on each pooled acquire and read-only
 * elsewhere; it has the same shape as SendActionEventArgs but its own type-hash Id.
 */
using GameFramework;
using GameFramework.Event;

public class SendActionWithShowEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(SendActionWithShowEventArgs).GetHashCode();

    public EventData events { get; private set; }

    public override int Id
    {
        get
        {
            return EventId;
        }
    }

    public override void Clear()
    {
    }

    public static SendActionWithShowEventArgs Create(EventData events)
    {
        SendActionWithShowEventArgs eventArgs = ReferencePool.Acquire<SendActionWithShowEventArgs>();
        eventArgs.events = events;
        return eventArgs;
    }


}
