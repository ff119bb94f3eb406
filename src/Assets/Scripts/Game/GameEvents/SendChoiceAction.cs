/*
 * Carries a string and a flag: Create stores name in eventString and its isLeft argument in
 * isHero. Create returns GameEventArgs, so a cast to SendChoiceAction is needed to read either
 * value.
 */
using GameFramework;
using GameFramework.Event;

public class SendChoiceAction : GameEventArgs
{
    public static readonly int EventId = typeof(SendChoiceAction).GetHashCode();

    public string eventString { get; private set; }
    public bool isHero { get; private set; }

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

    public static GameEventArgs Create(string name, bool isLeft)
    {
        SendChoiceAction eventArgs = ReferencePool.Acquire<SendChoiceAction>();
        eventArgs.eventString = name;
        eventArgs.isHero = isLeft;

        return eventArgs;

    }


}
