/*
 * Carries no data: Id reports the hash of the Fighting type, and Create returns a ReferencePool
 * instance as a GameEventArgs.
 */
using GameFramework;
using GameFramework.Event;

public class Fighting : GameEventArgs
{
    public static readonly int EventId = typeof(Fighting).GetHashCode();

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

    public static GameEventArgs Create()
    {
        Fighting eventArgs = ReferencePool.Acquire<Fighting>();
        return eventArgs;

    }


}
