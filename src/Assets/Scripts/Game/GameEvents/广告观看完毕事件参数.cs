/*
 * Carries one 奖励名称 value, set only through Create on an instance from ReferencePool; Id comes from
 * this type's hash, and Clear resets nothing.
 */
using GameFramework;
using GameFramework.Event;

public class 广告观看完毕事件参数 : GameEventArgs
{
    public static readonly int EventId = typeof(广告观看完毕事件参数).GetHashCode();

    public override int Id
    {
        get
        {
            return EventId;
        }
    }

    public 奖励名称 奖励名称 { get; private set; }

    public override void Clear()
    {
    }

    public static 广告观看完毕事件参数 Create(奖励名称 奖励名称)
    {
        广告观看完毕事件参数 eventArgs = ReferencePool.Acquire<广告观看完毕事件参数>();
        eventArgs.奖励名称 = 奖励名称;
        return eventArgs;
    }
}
