/*
 * Data-free event args keyed by this type's hash; Create returns an instance taken from
 * ReferencePool.
 */
using GameFramework;
using GameFramework.Event;

public class 返回开始参数 : GameEventArgs
{
    public static readonly int EventId = typeof(返回开始参数).GetHashCode();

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

    public static 返回开始参数 Create()
    {
        返回开始参数 eventArgs = ReferencePool.Acquire<返回开始参数>();
        return eventArgs;
    }
}
