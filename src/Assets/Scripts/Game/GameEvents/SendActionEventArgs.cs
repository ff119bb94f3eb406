/*
 * Event args carrying a single EventData reference in events, settable only through Create, which
 * pulls a pooled instance and stores the argument; Id is this type's hash.
 */
using GameFramework;
using GameFramework.Event;

public class SendActionEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(SendActionEventArgs).GetHashCode();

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

    public static SendActionEventArgs Create(EventData events)
    {
        SendActionEventArgs eventArgs = ReferencePool.Acquire<SendActionEventArgs>();
        eventArgs.events = events;
        return eventArgs;
    }


}
