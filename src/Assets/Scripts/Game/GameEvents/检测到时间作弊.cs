/*
 * Payload-free event args identified by this type's hash; Create hands out a pooled instance, and
 * Clear is empty.
 */
using GameFramework;
using GameFramework.Event;

public class 检测到时间作弊:GameEventArgs
{
    public static readonly int EventId = typeof(检测到时间作弊).GetHashCode();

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

    public static 检测到时间作弊 Create()
    {
        检测到时间作弊 eventArgs = ReferencePool.Acquire<检测到时间作弊>();
        return eventArgs;
    }
}
