/*
 * Event args with no data; subscribers match on EventId, the BattleWin type's hash, and Create
 * returns a ReferencePool instance typed as GameEventArgs.
 */
using GameFramework;
using GameFramework.Event;

public class BattleWin : GameEventArgs
{
    public static readonly int EventId = typeof(BattleWin).GetHashCode();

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
        BattleWin eventArgs = ReferencePool.Acquire<BattleWin>();
        return eventArgs;

    }


}
