/*
 * Event args with no data whose Id is the RefreshStatusEvent type hash; Create returns a
 * ReferencePool instance typed as GameEventArgs.
 */
using GameFramework;
using GameFramework.Event;

public class RefreshStatusEvent : GameEventArgs
{
    public static readonly int EventId = typeof(RefreshStatusEvent).GetHashCode();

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
        RefreshStatusEvent eventArgs = ReferencePool.Acquire<RefreshStatusEvent>();
        return eventArgs;

    }


}
