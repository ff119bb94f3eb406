/*
 * Data-free event args identified by the SkillChangeEventArgs type hash; Create returns a pooled
 * instance under its concrete type, and Clear has nothing to reset.
 */
using GameFramework;
using GameFramework.Event;

public class SkillChangeEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(SkillChangeEventArgs).GetHashCode();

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

    public static SkillChangeEventArgs Create()
    {
        SkillChangeEventArgs eventArgs = ReferencePool.Acquire<SkillChangeEventArgs>();
        return eventArgs;
    }
}
