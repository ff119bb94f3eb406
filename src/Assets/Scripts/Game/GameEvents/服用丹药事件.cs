/*
 * Event args with no fields whose Id is this type's hash; Create acquires one from ReferencePool.
 */
using GameFramework;
using GameFramework.Event;

public class 服用丹药事件 : GameEventArgs
{
    public static readonly int EventId = typeof(服用丹药事件).GetHashCode();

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

    public static 服用丹药事件 Create()
    {
        服用丹药事件 eventArgs = ReferencePool.Acquire<服用丹药事件>();
        return eventArgs;
    }
}
