/*
 * Payload-free event args whose EventId is the hash of the EquipmentUseEventArgs type; Create
 * acquires one from ReferencePool, and Clear has no fields to reset.
 */
using GameFramework;
using GameFramework.Event;

public class EquipmentUseEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(EquipmentUseEventArgs).GetHashCode();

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

    public static EquipmentUseEventArgs Create()
    {
        EquipmentUseEventArgs eventArgs = ReferencePool.Acquire<EquipmentUseEventArgs>();
        return eventArgs;
    }
}
