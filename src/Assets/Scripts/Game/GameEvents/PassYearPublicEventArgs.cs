/*
 * Payload-free event args keyed by the PassYearPublicEventArgs type hash, with no EventData
 * attached; Create acquires a pooled instance, and Clear resets nothing.
 */
using GameFramework;
using GameFramework.Event;

public class PassYearPublicEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(PassYearPublicEventArgs).GetHashCode();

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

    public static PassYearPublicEventArgs Create()
    {
        PassYearPublicEventArgs eventArgs = ReferencePool.Acquire<PassYearPublicEventArgs>();
        return eventArgs;
    }
}
