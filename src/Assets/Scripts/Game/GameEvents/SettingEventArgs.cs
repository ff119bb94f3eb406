/*
 * Payload-free event args whose Id is the SettingEventArgs type hash; Create takes a pooled
 * instance and returns it under its own type.
 */
using GameFramework;
using GameFramework.Event;

public class SettingEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(SettingEventArgs).GetHashCode();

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

    public static SettingEventArgs Create()
    {
        SettingEventArgs eventArgs = ReferencePool.Acquire<SettingEventArgs>();
        return eventArgs;
    }
}
