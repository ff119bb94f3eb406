/*
 * Event args with no fields, identified by the DeadEventArgs type hash; Create acquires a pooled
 * instance, and Clear is empty because there is nothing to reset.
 */
using GameFramework;
using GameFramework.Event;

public class DeadEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(DeadEventArgs).GetHashCode();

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

    public static DeadEventArgs Create()
    {
        DeadEventArgs eventArgs = ReferencePool.Acquire<DeadEventArgs>();
        return eventArgs;
    }
}
