/*
 * Payload-free event args keyed by this type's hash; Create returns a pooled instance under its
 * own type.
 */
using GameFramework;
using GameFramework.Event;

public class 开始模拟事件参数 : GameEventArgs
{
    public static readonly int EventId = typeof(开始模拟事件参数).GetHashCode();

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

    public static 开始模拟事件参数 Create()
    {
        开始模拟事件参数 eventArgs = ReferencePool.Acquire<开始模拟事件参数>();
        return eventArgs;
    }
}
