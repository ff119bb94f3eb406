/*
 * Checks the life rules mostly by calling the managers directly. Hero fills LifeManager.share with
 * known stats, a talent, an item and one past event, so that condition, uncondition and branch
 * strings can be judged against fixed answers. General sets frc and itg on a clone of a named
 * entry from BattleManager.share.battleHeroList. The remaining facts start a life with Play.Life
 * and drive the year clock, the event pick, battles, raising soldiers, recruiting and skill
 * offers. They read the results from manager state, and from GameHost.Screen after
 * GameHost.Settle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

public class LifeRuleTests
{
    private static void Hero()
    {
        Play.Start();
        LifeManager life = LifeManager.share;
        life.FRC = 10;
        life.ITG = 20;
        life.LOY = 30;
        life.MLT = 40;
        life.TLTs = new List<string> { "仁德" };
        life.EQPs = new List<string> { "丈八蛇矛" };
        // The event has num 1001 and branch 1004, and the cases below expect EVT? to match either
        // number but not 1005.
        life.eventDatas = new List<EventData> { new EventData { num = "1001", branch = "1004" } };
    }

    /// <summary>
    /// A name that is missing from battleHeroList makes Find return null, and the Clone call then
    /// throws.
    /// </summary>
    private static BattleHero General(string name, int frc, int itg)
    {
        BattleHero hero = BattleManager.share.battleHeroList.Find(x => x.name == name).Clone() as BattleHero;
        hero.frc = frc;
        hero.itg = itg;
        return hero;
    }

    /// <summary>
    /// Comparisons are strict and judged against Hero's values: FRC&lt;11 holds for 10 but
    /// FRC&lt;10 does not, ITG= needs exactly 20, and LOY&gt;29 holds for 30 while LOY&gt;30 does
    /// not. "0" is expected to hold always. A comma list after TLT? matches if any listed talent is
    /// held. FRC&gt;50;MLT=40 holds although its first part fails, so a semicolon list passes when
    /// any part holds.
    /// </summary>
    [Theory]
    [InlineData("0", true)]
    [InlineData("FRC<11", true)]
    [InlineData("FRC<10", false)]
    [InlineData("ITG=20", true)]
    [InlineData("ITG=19", false)]
    [InlineData("ITG=21", false)]
    [InlineData("LOY>29", true)]
    [InlineData("LOY>30", false)]
    [InlineData("FRC>50;MLT=40", true)]
    [InlineData("TLT?桃园结义,仁德", true)]
    [InlineData("TLT?桃园结义", false)]
    [InlineData("EQP?丈八蛇矛", true)]
    [InlineData("EQP?竹枪", false)]
    [InlineData("EVT?1001", true)]
    [InlineData("EVT?1004", true)]
    [InlineData("EVT?1005", false)]
    public void ConditionsWeighStatsTalentsItemsAndPastEvents(string condition, bool holds)
    {
        Hero();
        Assert.Equal(holds, new EventData { condition = condition }.checkCondition());
    }

    /// <summary>
    /// Expected to block only when a listed talent is held: 仁德 is in the first list, and the second
    /// names only a talent Hero did not give.
    /// </summary>
    [Theory]
    [InlineData("TLT?桃园结义,仁德", true)]
    [InlineData("TLT?桃园结义", false)]
    public void UnconditionsBlockOnlyOnTalentsTheHeroHas(string uncondition, bool blocks)
    {
        Hero();
        Assert.Equal(blocks, new EventData { uncondition = uncondition }.checkUncondition());
    }

    /// <summary>
    /// A branch is a semicolon list of condition?target parts, and the answer is the target of the
    /// first part that holds, with OTR as the fallback. With FRC 10, FRC&gt;9 gives 1010 and
    /// FRC&gt;10 falls through to 1011. LOY&lt;30 fails for 30, and with no fallback the result is
    /// an empty string. RD:100 is expected always to hold and RD:-1 never. In the last case EQP=竹枪
    /// fails and EVT=1001 holds, so the answer is 1011.
    /// </summary>
    [Theory]
    [InlineData("0", "0")]
    [InlineData("choice?握笔-104;抓剑-105", "choice?握笔-104;抓剑-105")]
    [InlineData("FRC>9?1010;OTR?1011", "1010")]
    [InlineData("FRC>10?1010;OTR?1011", "1011")]
    [InlineData("MLT<41?1010;OTR?1011", "1010")]
    [InlineData("LOY<30?1010", "")]
    [InlineData("RD:100?1010;OTR?1011", "1010")]
    [InlineData("RD:-1?1010;OTR?1011", "1011")]
    [InlineData("TLT=仁德?1010;OTR?1011", "1010")]
    [InlineData("EQP=竹枪?1010;EVT=1001?1011", "1011")]
    public void BranchesFollowTheFirstConditionThatHolds(string branch, string next)
    {
        Hero();
        Assert.Equal(next, new EventData { branch = branch }.checkBranch());
    }

    /// <summary>
    /// The callback records each new AGE+季节 text and then advances with Play.Next. The expected
    /// trace is the bare ages 0 to 19 with an empty 季节, then 19 with 无, then four seasons a year
    /// from 20春 to 21春. So each step moves a whole year below 19 and one season from 20 on.
    /// </summary>
    [Fact]
    public void YearsPassOnePerClickUntilNineteenThenFourSeasonsMakeAYear()
    {
        Play.Life();
        LifeManager life = LifeManager.share;
        List<string> steps = new List<string> { "0" };
        string screen = Play.Until(s => life.AGE == 21, s =>
        {
            // A step is recorded only when the text changes, so clicks that leave both age and
            // season alone add nothing.
            if (steps.Last() != life.AGE + life.季节)
            {
                steps.Add(life.AGE + life.季节);
            }
            return Play.Next(s);
        });
        // The state reached at 21 is added here, because Until stops before the callback can see
        // it.
        steps.Add(life.AGE + life.季节);
        List<string> expected = Enumerable.Range(0, 20).Select(x => x.ToString()).ToList();
        expected.AddRange(new[] { "19无", "20春", "20夏", "20秋", "20冬", "21春" });
        Assert.Equal(expected, steps);
        Assert.Equal(21, life.heroData.age);
        Assert.Contains("你已经长大，感觉时间过的很慢", screen);
        Assert.Contains("info_list/0/age: 20岁 春:", screen);
    }

    /// <summary>
    /// Each of the twelve rounds forces AGE to 12 and plays to 13, expecting event 1007 and never
    /// 1006. Removing 1007 from eventDatas afterwards lets the next round start without it.
    /// </summary>
    [Fact]
    public void AHeroEventWhoseConditionFailsGivesWayToOneOfTheSameAge()
    {
        Play.Life();
        LifeManager life = LifeManager.share;
        for (int i = 0; i < 12; i++)
        {
            life.AGE = 12;
            Play.Until(s => life.AGE == 13);
            Assert.Contains(life.eventDatas, x => x.num == "1007");
            Assert.DoesNotContain(life.eventDatas, x => x.num == "1006");
            life.eventDatas.RemoveAll(x => x.num == "1007");
        }
        // With 1007 also taken out of currentHeroEvents, a single click from age 12 must still
        // finish and reach 13 without picking 1006. The ten-second wait turns a hang into a
        // failure.
        life.currentHeroEvents.RemoveAll(x => x.num == "1007");
        life.AGE = 12;
        Assert.True(Task.Run(() => GameHost.Input("info_list")).Wait(10000));
        Assert.Equal(13, life.AGE);
        Assert.DoesNotContain(life.eventDatas, x => x.num == "1006");
    }

    /// <summary>
    /// Combat 1000 and 500 soldiers against 30 and 100 must win and lose 10, leaving 490 soldiers
    /// plus the booty's soilders. The booty is found by its name appearing in the description, and
    /// its money and ach are added too.
    /// </summary>
    [Fact]
    public void BattlesAreWonWithBootyOrLostWithTheArmyAndArmsCounterInACircle()
    {
        Play.Life();
        LifeManager life = LifeManager.share;
        BattleManager battle = BattleManager.share;
        BattleHero enemy = General("程远志", 0, 0);
        enemy.combat = 30;
        enemy.solider = 100;
        battle.fightBattleEnemy = new List<BattleHero> { enemy };
        life.Combat = 1000;
        life.Soldiers = 500;
        int money = life.Money;
        int ach = life.achNum;
        battle.计算战斗(enemy);
        GameHost.Settle();
        战斗信息 won = life.存储的战斗信息;
        Assert.Equal("胜利", won.类型);
        Assert.Contains("【胜利】你战胜了程远志军", won.描述);
        Assert.Contains("你军损失兵力:10", won.描述);
        BootyData booty = HeroManager.share.bootyCodes.Find(x => won.描述.Contains(x.name));
        Assert.Equal(490 + booty.soilders, life.Soldiers);
        Assert.Equal(money + booty.money, life.Money);
        Assert.Equal(ach + booty.ach, life.achNum);
        Assert.Equal(booty.Danyao == 1, won.描述.Contains("已放入行囊"));
        Assert.Contains("你战胜了程远志军", GameHost.Screen());

        // Combat 0 with 10 soldiers against 1000 must lose, leaving 0 soldiers, and clear
        // fightBattleEnemy.
        enemy.combat = 100;
        enemy.solider = 1000;
        life.Combat = 0;
        life.Soldiers = 10;
        battle.计算战斗(enemy);
        Assert.Equal("战败", life.存储的战斗信息.类型);
        Assert.Contains("【战败】你被程远志军大败", life.存储的战斗信息.描述);
        Assert.Contains("程远志军剩余兵力:1000\n你军损失兵力:10", life.存储的战斗信息.描述);
        Assert.Equal(0, life.Soldiers);
        Assert.Empty(battle.fightBattleEnemy);

        // The same enemy fought again after that defeat is expected to give the type 战胜, not the
        // 胜利 of the first fight.
        life.Combat = 1000;
        life.Soldiers = 500;
        battle.计算战斗(enemy);
        Assert.Equal("战胜", life.存储的战斗信息.类型);

        // Only 枪 over 骑, 骑 over 戟 and 戟 over 枪 count as counters. 弩 counters nothing and is
        // countered by nothing, and no arm counters itself.
        string[] arms = { "枪", "骑", "戟", "弩" };
        foreach (string mine in arms)
        {
            foreach (string theirs in arms)
            {
                Assert.Equal(new[] { "枪骑", "骑戟", "戟枪" }.Contains(mine + theirs), battle.判断是否是克制关系(mine, theirs));
            }
        }
    }

    /// <summary>
    /// At MLT 0 with no skills, 100 money buys 30 soldiers. With 号召民众 and 乡勇 learned and MLT 20,
    /// the same 100 buys 57.
    /// </summary>
    [Fact]
    public void SoldiersAreRaisedAtARateSetByCommandAndBooks()
    {
        Play.Life();
        LifeManager life = LifeManager.share;
        life.MLT = 0;
        life.Soldiers = 0;
        life.Money = 300;
        HeroManager.share.征兵(100);
        Assert.Equal(200, life.Money);
        Assert.Equal(30, life.Soldiers);
        HeroManager.share.LearnSkill(BattleManager.share.battleHeroSkillList.Find(x => x.skill == "号召民众"));
        HeroManager.share.LearnSkill(BattleManager.share.battleHeroSkillList.Find(x => x.skill == "乡勇"));
        life.MLT = 20;
        life.Soldiers = 0;
        HeroManager.share.征兵(100);
        GameHost.Settle();
        Assert.Equal(100, life.Money);
        Assert.Equal(57, life.Soldiers);
        Assert.Contains("你征集了57兵力", GameHost.Screen());
    }

    /// <summary>
    /// FRC 30 against a duelist with 20 raises FRC to 35 and gives Combat 8. Winning the debate
    /// against ITG 20 adds 13 Combat and 50 money and leaves ITG at 30. Recruiting 程普 brings the
    /// total to 41 Combat, 25 soldiers and 3 generals.
    /// </summary>
    [Fact]
    public void GeneralsJoinWhenOutmatchedInDuelOrDebateAndBringTheirBonuses()
    {
        Play.Life();
        LifeManager life = LifeManager.share;
        HeroManager heroes = HeroManager.share;
        life.FRC = 30;
        life.ITG = 30;
        life.Combat = 0;
        life.Soldiers = 0;
        int money = life.Money;
        heroes.单挑(General("程远志", 20, 0));
        Assert.Equal(35, life.FRC);
        Assert.Equal(8, life.Combat);
        heroes.舌战(General("糜竺", 0, 20));
        Assert.Equal(21, life.Combat);
        Assert.Equal(money + 50, life.Money);
        int staleEnds = 0;
        // This handler is on an animation of a screen shown earlier, and recruiting must not fire
        // it.
        GameHost.Find("list/4/anim").asMovieClip.onPlayEnd.Add(() => staleEnds++);
        heroes.招募(General("程普", 0, 0));
        GameHost.Settle();
        Assert.Equal(0, staleEnds);
        Assert.Equal(41, life.Combat);
        Assert.Equal(25, life.Soldiers);
        Assert.Equal(3, life.General);
        Assert.Equal(new[] { "程远志", "糜竺", "程普" }, life.副将.Select(x => x.name));

        // Each of the 16 contests against 99/99 either adds a general or costs 2 of the stat used,
        // so 16 minus the wins equals the halved FRC and ITG losses. Fewer than 6 wins are
        // allowed.
        BattleHero strong = new BattleHero { name = "华雄", frc = 99, itg = 99 };
        for (int i = 0; i < 8; i++)
        {
            heroes.单挑(strong);
            heroes.舌战(strong);
        }
        GameHost.Settle();
        int wins = life.副将.Count - 3;
        Assert.Equal(16 - wins, (35 - life.FRC) / 2 + (30 - life.ITG) / 2);
        Assert.True(wins < 6);
        string screen = GameHost.Screen();
        Assert.Contains("程远志不敌你的武艺", screen);
        Assert.Contains("糜竺被你的理论折服", screen);
        Assert.Contains("你不敌华雄的武艺", screen);
        Assert.Contains("你被华雄辩的哑口无言", screen);

        // Each round resets ITG to 30 and counts it as a win when ITG is left unchanged, so
        // against 31 the weaker side must win fewer than half of 300 debates.
        int debatesWon = 0;
        for (int i = 0; i < 300; i++)
        {
            life.ITG = 30;
            heroes.舌战(General("糜竺", 0, 31));
            debatesWon += life.ITG == 30 ? 1 : 0;
        }
        Assert.True(debatesWon < 150, debatesWon.ToString());
    }

    /// <summary>
    /// Draws alternate between false and true. Each gives three distinct 计谋 skills at learnLevel 1,
    /// priced by level from 0, 30, 50, 80, 120, and with true all of them are level 4.
    /// </summary>
    [Fact]
    public void SkillsAreDrawnThreeAtATimeLearnedAndUpgradedForMoney()
    {
        Play.Life();
        LifeManager life = LifeManager.share;
        int[] price = { 0, 30, 50, 80, 120 };
        for (int i = 0; i < 20; i++)
        {
            List<BattleHeroSkill> offer = HeroManager.share.getLearnSkill(i % 2 == 1);
            Assert.Equal(3, offer.Select(x => x.name).Distinct().Count());
            Assert.All(offer, x => Assert.Equal("计谋", x.type));
            Assert.All(offer, x => Assert.Equal(1, x.learnLevel));
            Assert.All(offer, x => Assert.Equal(price[x.level], x.money));
            Assert.All(offer, x => Assert.True(i % 2 == 0 || x.level == 4));
        }
        // 讨价 at learnLevel 5 cuts each price to nine tenths with integer division; for example, 50
        // becomes 45.
        BattleHeroSkill bargain = BattleManager.share.battleHeroSkillList.Find(x => x.skill == "讨价").Clone() as BattleHeroSkill;
        bargain.learnLevel = 5;
        life.battleSkillList = new List<BattleHeroSkill> { bargain };
        Assert.All(HeroManager.share.getLearnSkill(false), x => Assert.Equal(price[x.level] * 9 / 10, x.money));
        life.battleSkillList = new List<BattleHeroSkill>();

        life.Money = 1000;
        int frc = life.FRC, itg = life.ITG, loy = life.LOY, combat = life.Combat;
        // Buying the first true offer from 1000 leaves 880, the level-4 price of 120, and adds its
        // level-1 bonuses.
        SkillLearnWindow window = new SkillLearnWindow();
        window.Show();
        window.setSkill(true);
        Play.Click("list/0");
        BattleHeroSkill skill = Assert.Single(life.battleSkillList);
        Assert.Equal(1, skill.learnLevel);
        Assert.Equal(880, life.Money);
        Assert.Equal(new[] { frc + skill.frc1, itg + skill.itg1, loy + skill.loy1, combat + skill.combat1 }, new[] { life.FRC, life.ITG, life.LOY, life.Combat });

        // New windows are opened until the same skill is offered again, or twenty tries pass.
        // Clicking it upgrades the skill to learnLevel 2 for 156, leaving 724. The stats then
        // equal base plus the level-2 bonuses alone, not both levels.
        for (int i = 0; i < 20 && skill.learnLevel == 1; i++)
        {
            window = new SkillLearnWindow();
            window.Show();
            window.setSkill(true);
            string screen = GameHost.Screen();
            string item = new[] { "list/0", "list/1", "list/2" }.FirstOrDefault(x => screen.Contains(x + "/header/name: " + skill.name + "\n"));
            if (item == null)
            {
                window.Hide();
            }
            else
            {
                Play.Click(item);
            }
        }
        Assert.Equal(2, skill.learnLevel);
        Assert.Single(life.battleSkillList);
        Assert.Equal(724, life.Money);
        Assert.Equal(new[] { frc + skill.frc2, itg + skill.itg2, loy + skill.loy2, combat + skill.combat2 }, new[] { life.FRC, life.ITG, life.LOY, life.Combat });

        // ad_btn on a newer window must not rebuild the list of the window shown before.
        FairyGUI.GObject offered = window.contentPane.GetChild("list").asList.GetChildAt(0);
        new SkillLearnWindow().Show();
        Play.Click("ad_btn");
        Assert.Same(offered, window.contentPane.GetChild("list").asList.GetChildAt(0));

        // With two level-4 skills held at learnLevel 5, a true draw must still finish within ten
        // seconds, give three distinct names and offer neither held skill.
        life.battleSkillList = BattleManager.share.battleHeroSkillList.FindAll(x => x.type == "计谋" && x.level == 4).Take(2).Select(x => x.Clone() as BattleHeroSkill).ToList();
        life.battleSkillList.ForEach(x => x.learnLevel = 5);
        Task<List<BattleHeroSkill>> draw = Task.Run(() => HeroManager.share.getLearnSkill(true));
        Assert.True(draw.Wait(10000));
        Assert.Equal(3, draw.Result.Select(x => x.name).Distinct().Count());
        Assert.DoesNotContain(draw.Result, x => life.battleSkillList.Exists(y => y.name == x.name));
    }
}
