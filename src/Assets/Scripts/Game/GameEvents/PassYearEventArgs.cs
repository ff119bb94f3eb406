/*
 * Event args carrying one EventData in events, which only Create can set; Create takes an instance
 * from ReferencePool and assigns events on each call, and Id is this type's hash.
 */
using GameFramework;
using GameFramework.Event;

public class PassYearEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(PassYearEventArgs).GetHashCode();

    public override int Id
    {
        get
        {
            return EventId;
        }
    }

    public EventData events { get; private set; }

    public override void Clear()
    {
    }

    public static PassYearEventArgs Create(EventData events)
    {
        PassYearEventArgs eventArgs = ReferencePool.Acquire<PassYearEventArgs>();
        eventArgs.events = events;
        return eventArgs;
    }
}
