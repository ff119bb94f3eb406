/*
 * Carries no data: Create hands out a BossCome from ReferencePool as a GameEventArgs, and Id
 * always reports the type-hash EventId.
 */
using GameFramework;
using GameFramework.Event;

public class BossCome : GameEventArgs
{
    public static readonly int EventId = typeof(BossCome).GetHashCode();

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
        BossCome eventArgs = ReferencePool.Acquire<BossCome>();
        return eventArgs;

    }


}
