/*
 * Payload-free event args identified by the GeneralSkillChangeEventArgs type hash; Create acquires
 * a pooled instance and returns it under its concrete type, and Clear resets nothing.
 */
using GameFramework;
using GameFramework.Event;

public class GeneralSkillChangeEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(GeneralSkillChangeEventArgs).GetHashCode();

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

    public static GeneralSkillChangeEventArgs Create()
    {
        GeneralSkillChangeEventArgs eventArgs = ReferencePool.Acquire<GeneralSkillChangeEventArgs>();
        return eventArgs;
    }
}
