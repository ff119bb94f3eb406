/*
 * Data-free event args keyed by the hash of their own type; Create returns a pooled
 * ChoseItemEventArgs under its concrete type, and Clear resets nothing.
 */
using GameFramework;
using GameFramework.Event;

public class ChoseItemEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(ChoseItemEventArgs).GetHashCode();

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

    public static ChoseItemEventArgs Create()
    {
        ChoseItemEventArgs eventArgs = ReferencePool.Acquire<ChoseItemEventArgs>();
        return eventArgs;
    }
}
