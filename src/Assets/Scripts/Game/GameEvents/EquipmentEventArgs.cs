/*
 * Event args carrying no data and keyed by the EquipmentEventArgs type hash; Create returns a
 * pooled instance under its own type, and Clear does nothing.
 */
using GameFramework;
using GameFramework.Event;

public class EquipmentEventArgs : GameEventArgs
{
    public static readonly int EventId = typeof(EquipmentEventArgs).GetHashCode();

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

    public static EquipmentEventArgs Create()
    {
        EquipmentEventArgs eventArgs = ReferencePool.Acquire<EquipmentEventArgs>();
        return eventArgs;
    }
}
