/*
 * Carries an int index set by Create. EventData.更新属性 fires it with 0 to 7, one event for each
 * positive stat change, and its Id is this type's hash.
 */
using GameFramework;
using GameFramework.Event;

public class 属性改变特效事件参数 : GameEventArgs
{
    public static readonly int EventId = typeof(属性改变特效事件参数).GetHashCode();

    public override int Id
    {
        get
        {
            return EventId;
        }
    }

    public int index { get; private set; }

    public override void Clear()
    {
    }

    public static 属性改变特效事件参数 Create(int index)
    {
        属性改变特效事件参数 eventArgs = ReferencePool.Acquire<属性改变特效事件参数>();
        eventArgs.index = index;
        return eventArgs;
    }
}
