/*
 * Carries a BattleHeroSkill reference in skill, assigned by Create on a pooled instance and
 * read-only elsewhere; Id is the hash of this type.
 */
using GameFramework;
using GameFramework.Event;

public class 技能学习事件参数 : GameEventArgs
{
    public static readonly int EventId = typeof(技能学习事件参数).GetHashCode();

    public override int Id
    {
        get
        {
            return EventId;
        }
    }

    public BattleHeroSkill skill { get; private set; }

    public override void Clear()
    {
    }

    public static 技能学习事件参数 Create(BattleHeroSkill skill)
    {
        技能学习事件参数 eventArgs = ReferencePool.Acquire<技能学习事件参数>();
        eventArgs.skill = skill;
        return eventArgs;
    }
}
