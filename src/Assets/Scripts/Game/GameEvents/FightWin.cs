/*
 * Event args with no payload whose Id is the FightWin type hash; Create hands out a pooled
 * instance typed as GameEventArgs.
 */
using GameFramework;
using GameFramework.Event;

public class FightWin : GameEventArgs
{
    public static readonly int EventId = typeof(FightWin).GetHashCode();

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
        FightWin eventArgs = ReferencePool.Acquire<FightWin>();
        return eventArgs;

    }


}
