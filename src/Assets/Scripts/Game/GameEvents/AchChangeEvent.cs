/*
 * Payload-free event args whose Id is the hash of the AchChangeEvent type; Create takes an
 * instance from ReferencePool, and Clear has nothing to reset.
 */
using GameFramework;
using GameFramework.Event;

public class AchChangeEvent : GameEventArgs
{
    public static readonly int EventId = typeof(AchChangeEvent).GetHashCode();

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
        AchChangeEvent eventArgs = ReferencePool.Acquire<AchChangeEvent>();
        return eventArgs;

    }


}
