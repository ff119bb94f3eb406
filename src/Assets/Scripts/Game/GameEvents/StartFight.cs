/*
 * Carries one string, battleName, taken from Create's name argument on a pooled instance. Create
 * returns GameEventArgs, so a cast to StartFight is needed to read it.
 */
using GameFramework;
using GameFramework.Event;

public class StartFight : GameEventArgs
{
    public static readonly int EventId = typeof(StartFight).GetHashCode();

    public string battleName { get; private set; }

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

    public static GameEventArgs Create(string name)
    {
        StartFight eventArgs = ReferencePool.Acquire<StartFight>();
        eventArgs.battleName = name;

        return eventArgs;

    }


}
