/*
 * Event args with no data, keyed by the ShowEnemyStatusEvent type hash; Create acquires one from
 * ReferencePool and returns it as a GameEventArgs.
 */
using GameFramework;
using GameFramework.Event;

public class ShowEnemyStatusEvent : GameEventArgs
{
    public static readonly int EventId = typeof(ShowEnemyStatusEvent).GetHashCode();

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
        ShowEnemyStatusEvent eventArgs = ReferencePool.Acquire<ShowEnemyStatusEvent>();
        return eventArgs;

    }


}
