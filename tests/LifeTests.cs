/*
 * Plays stretches of a life through the screen text. Play.Click names a widget path and returns
 * the new screen, and Play.Top tells which window is on top. Play.Until plays on until a predicate
 * on the screen holds, and an optional callback picks each click. The facts cover choosing a hero,
 * sharing stat points, passing years, skills, soldiers, recruiting, war and the rewards at the end
 * of a life.
 */
using System.Collections.Generic;
using Xunit;

public class LifeTests
{
    /// <summary>
    /// Only the first hero with isStart 1 may be listed, with no list/1 row. Confirming it opens
    /// ChoseStatus with 15 points to share.
    /// </summary>
    [Fact]
    public void ChoosingAHeroShowsUnlockedHeroesAndOpensTheStatShare()
    {
        Play.Start();
        Play.Click("confirm");
        string screen = Play.Click("start");
        HeroData hero = HeroManager.share.getHeroDatas().Find(x => x.isStart == 1);
        Assert.Contains("list/0/name: " + hero.name, screen);
        Assert.Contains("list/0/frc_num: " + hero.FRC, screen);
        Assert.Contains("list/0/ArmyType: " + hero.Arms, screen);
        Assert.DoesNotContain("list/1/", screen);
        screen = Play.Click("list/0/confirm");
        Assert.True(Play.Top(screen, "ChoseStatus"), screen);
        Assert.Contains("leftStatus: 剩余属性点：15", screen);
    }

    /// <summary>
    /// Equipping a weapon and then adding and removing one point leaves 15, and confirming with
    /// points left must give TipsWindow. reward raises the pool to 25 and list/1/all spends it all
    /// on ITG. The life screen then shows ITG plus 25 plus the weapon's ITG, and FRC plus the
    /// weapon's FRC.
    /// </summary>
    [Fact]
    public void StatsMustAllBeSharedBeforeTheLifeStarts()
    {
        Play.Start();
        Play.Click("confirm");
        Equipment weapon = HeroManager.share.makeEquipment(1, "武器");
        HeroManager.share.saveEquipment(weapon);
        Play.Click("start");
        Play.Click("list/0/confirm");
        HeroData hero = LifeManager.share.heroData;
        Assert.True(Play.Top(Play.Click("weapon_list/1"), "BagSelectView"));
        Assert.True(Play.Top(Play.Click("list/0"), "EquipmentUseWindow"));
        Assert.Contains("weapon_list/1/name: " + weapon.name, Play.Click("use"));
        string screen = Play.Click("list/0/add");
        Assert.Contains("list/0/text: " + (hero.FRC + 1), screen);
        Assert.Contains("剩余属性点：14", screen);
        screen = Play.Click("list/0/reduce");
        Assert.Contains("剩余属性点：15", screen);
        screen = Play.Click("confirm");
        Assert.True(Play.Top(screen, "TipsWindow"), screen);
        Assert.Contains("属性还未分配完", screen);
        Play.Click("back");
        Assert.Contains("剩余属性点：25", Play.Click("reward"));
        screen = Play.Click("list/1/all");
        Assert.Contains("剩余属性点：0", screen);
        Assert.True(Play.Top(Play.Click("confirm"), "NewGuyStart3Window"));
        screen = Play.Click("confirm");
        Assert.True(Play.Top(screen, "LifeSimulator"), screen);
        Assert.Contains("heroName: " + hero.name, screen);
        Assert.Contains("list/1/num: " + (hero.ITG + 25 + weapon.ITG), screen);
        Assert.Contains("list/0/num: " + (hero.FRC + weapon.FRC), screen);
        Assert.Contains("list/2/name [button]: 声望", screen);
    }

    /// <summary>
    /// The first click shows age 0 with an empty season and leaves AGE at 1. The Material must then
    /// compare equal to null, which UnityEngine.Object's == also gives for a destroyed object.
    /// </summary>
    [Fact]
    public void ClicksPassTheYearsWithEventsAndSeasons()
    {
        Play.Life();
        UnityEngine.Material childhood = PeopleManager.share.幼年.GetComponent<UnityEngine.Renderer>().material;
        string screen = Play.Click("info_list");
        Assert.Contains("info_list/0/age: 0岁 :", screen);
        Assert.True(childhood == null);
        Assert.Equal(1, LifeManager.share.AGE);
        int money = LifeManager.share.Money;
        Assert.True(money > 0);
        screen = Play.Until(s => LifeManager.share.AGE >= 20 && s.Contains("岁 春:"));
        Assert.Contains("info_list/0/age: ", screen);
    }

    /// <summary>
    /// With 卧龙 added, SkillLearnWindow is expected at age 6 with three offers. refresh costs 10,
    /// ad_btn offers a 传说 skill, and the bought skill is level 4 and charged its money. Forgetting
    /// it empties battleSkillList. Closing the next offer leads to SipSkillWindow, whose confirm
    /// reports 你没学习.
    /// </summary>
    [Fact]
    public void SkillsAreLearnedForMoneyForgottenOrSkipped()
    {
        Play.Life();
        LifeManager.share.talents.Add(HeroManager.share.getHeroTalents("刘备").Find(x => x.name == "卧龙"));
        string screen = Play.Until(s => Play.Top(s, "SkillLearnWindow"));
        Assert.Equal(6, LifeManager.share.AGE);
        Assert.Contains("list/2/", screen);
        LifeManager.share.Money = 1000;
        Play.Click("refresh");
        Assert.Equal(990, LifeManager.share.Money);
        Assert.Contains("传说", Play.Click("ad_btn"));
        Play.Click("list/0");
        BattleHeroSkill skill = Assert.Single(LifeManager.share.battleSkillList);
        Assert.Equal(4, skill.level);
        Assert.Equal(990 - skill.money, LifeManager.share.Money);
        screen = Play.Click("info_list");
        Assert.Contains("你学习了【" + skill.name + "】", screen);
        Assert.True(Play.Top(Play.Click("LifeList/0"), "LifeSkillWindow"));
        Play.Click("forget");
        Assert.Empty(LifeManager.share.battleSkillList);
        Play.Until(s => Play.Top(s, "SkillLearnWindow"));
        Assert.True(Play.Top(Play.Click("close"), "SipSkillWindow"));
        Assert.Contains("你没学习", Play.Click("confirm"));
    }

    [Fact]
    public void SoldiersAreRaisedInASpringOfATenthYear()
    {
        Play.Life();
        // The 100 set just before choosing must all be spent, leaving 0, and raise some soldiers.
        Play.Until(s => Play.Top(s, "EventShowWindow") && s.Contains("全部钱粮征兵"));
        LifeManager.share.Money = 100;
        Play.Click("choseList/0");
        Assert.Equal(0, LifeManager.share.Money);
        Assert.True(LifeManager.share.Soldiers > 0);
    }

    /// <summary>
    /// LOY is set very high before waiting for the 直接招募 choice, which must not come before age 21.
    /// The third choice must add exactly one general and show his first skill.
    /// </summary>
    [Fact]
    public void AGeneralIsRecruitedAndShowsHisSkill()
    {
        Play.Life();
        LifeManager.share.LOY = 1000;
        string screen = Play.Until(s => Play.Top(s, "EventShowWindow") && s.Contains("直接招募"));
        Assert.True(LifeManager.share.AGE > 20);
        screen = Play.Click("choseList/2");
        Assert.Single(LifeManager.share.副将);
        Assert.Contains("GeneralSkills/0", screen);
    }

    /// <summary>
    /// Every enemy shown must be absent from battleHeroList. Event popups are answered with their
    /// first choice and other screens with info_list until EventRunWindow.
    /// </summary>
    [Fact]
    public void AWarIsFoughtThroughToItsOutcome()
    {
        Play.Life();
        string screen = Play.Until(s => Play.Top(s, "ShowWarInfoWindow"));
        string war = BattleManager.share.战场名称;
        Assert.Contains(war, screen);
        foreach (BattleHero enemy in BattleManager.share.fightBattleEnemy)
        {
            Assert.Contains(enemy.name, screen);
            Assert.DoesNotContain(enemy, BattleManager.share.battleHeroList);
        }
        List<string> outcomes = new List<string> { BattleManager.share.战斗胜利的事件字符, BattleManager.share.战斗失败的事件字符 };
        Play.Click("confirm");
        screen = Play.Until(s => Play.Top(s, "EventRunWindow"), s => Play.Top(s, "EventShowWindow") ? "choseList/0" : "info_list");
        // The outcome is the victory event string when 类型 is 战胜 and the defeat string otherwise.
        // After confirm, 描述 must be empty and the screen must show that event's desc.
        string outcome = LifeManager.share.存储的战斗信息.类型 == "战胜" ? outcomes[0] : outcomes[1];
        screen = Play.Click("confirm");
        Assert.Equal("", LifeManager.share.存储的战斗信息.描述);
        Assert.Contains(LifeManager.share.dealWithEvent(outcome, true).desc, screen);
    }

    /// <summary>
    /// Clicking item_1 on RemakeReward must add exactly one item to the bag. start then leads to
    /// Main with AchNum raised by this life's achNum.
    /// </summary>
    [Fact]
    public void DeathLeadsToTheSummaryAndARewardForTheBag()
    {
        Play.Life();
        string screen = Play.Until(s => Play.Top(s, "DoubleAchWindow"));
        int ach = LifeManager.share.achNum;
        int before = HeroManager.share.AchNum;
        screen = Play.Click("confirm");
        Assert.True(Play.Top(screen, "RemakeReward"), screen);
        int bag = Play.Bag().Count;
        screen = Play.Until(s => Play.Top(s, "LifeSummary"), s => Play.Top(s, "RemakeReward") ? "item_1" : Play.Next(s));
        Assert.Contains("name/text: " + LifeManager.share.heroData.name, screen);
        Assert.Contains("age/text: " + LifeManager.share.AGE + "岁", screen);
        Assert.Equal(bag + 1, Play.Bag().Count);
        screen = Play.Click("start");
        Assert.True(Play.Top(screen, "Main"), screen);
        Assert.Equal(before + ach, HeroManager.share.AchNum);
    }

    /// <summary>
    /// allItem must add three items, and double must leave AchNum at exactly four times this life's
    /// achNum.
    /// </summary>
    [Fact]
    public void TheAdTakesAllRewardsAndFourTimesTheMerit()
    {
        Play.Life();
        Play.Until(s => Play.Top(s, "DoubleAchWindow"));
        int ach = LifeManager.share.achNum;
        int bag = Play.Bag().Count;
        Play.Click("confirm");
        Play.Click("allItem");
        Assert.Equal(bag + 3, Play.Bag().Count);
        Play.Until(s => Play.Top(s, "LifeSummary"));
        Assert.True(Play.Top(Play.Click("double"), "Main"));
        Assert.Equal(ach * 4, HeroManager.share.AchNum);
    }
}
