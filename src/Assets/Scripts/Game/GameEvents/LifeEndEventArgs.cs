/*
 * Data-free event args whose Id is the LifeEndEventArgs type hash; Create returns a pooled
 * instance under its own type, and Clear is empty.
 */
using GameFramework;
using GameFramework.Event;

public class LifeEndEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(LifeEndEventArgs).GetHashCode();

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

    public static LifeEndEventArgs Create()
    {
        LifeEndEventArgs eventArgs = ReferencePool.Acquire<LifeEndEventArgs>();
        return eventArgs;
    }
}
