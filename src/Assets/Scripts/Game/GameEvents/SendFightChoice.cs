/*
 * Carries a choice string and a side flag: Create stores name in choiceName and isLeft in isLeft.
 * It returns GameEventArgs, so a cast to SendFightChoice is needed to read them.
 */
using GameFramework;
using GameFramework.Event;

public class SendFightChoice : GameEventArgs
{
    public static readonly int EventId = typeof(SendFightChoice).GetHashCode();

    public string choiceName { get; private set; }
    public bool isLeft { get; private set; }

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

    public static GameEventArgs Create(string name,bool isLeft)
    {
        SendFightChoice eventArgs = ReferencePool.Acquire<SendFightChoice>();
        eventArgs.choiceName = name;
        eventArgs.isLeft = isLeft;

        return eventArgs;

    }


}
