/*
 * Event args with no fields, keyed by the HideEnemyStatusEvent type hash; Create pulls one from
 * ReferencePool and returns it as the GameEventArgs base type.
 */
using GameFramework;
using GameFramework.Event;

public class HideEnemyStatusEvent : GameEventArgs
{
    public static readonly int EventId = typeof(HideEnemyStatusEvent).GetHashCode();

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
        HideEnemyStatusEvent eventArgs = ReferencePool.Acquire<HideEnemyStatusEvent>();
        return eventArgs;

    }


}
