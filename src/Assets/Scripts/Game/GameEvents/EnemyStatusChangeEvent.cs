/*
 * Payload-free event args whose Id is the EnemyStatusChangeEvent type hash; Create pulls an
 * instance from ReferencePool and returns it typed as the GameEventArgs base.
 */
using GameFramework;
using GameFramework.Event;

public class EnemyStatusChangeEvent : GameEventArgs
{
    public static readonly int EventId = typeof(EnemyStatusChangeEvent).GetHashCode();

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
        EnemyStatusChangeEvent eventArgs = ReferencePool.Acquire<EnemyStatusChangeEvent>();
        return eventArgs;

    }


}
