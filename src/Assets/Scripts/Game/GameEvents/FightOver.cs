/*
 * Data-free event args keyed by the FightOver type hash; Create takes an instance from
 * ReferencePool and returns it as a GameEventArgs.
 */
using GameFramework;
using GameFramework.Event;

public class FightOver : GameEventArgs
{
    public static readonly int EventId = typeof(FightOver).GetHashCode();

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
        FightOver eventArgs = ReferencePool.Acquire<FightOver>();
        return eventArgs;

    }


}
