/*
 * Checks the main menu's rules: gift codes, breaking items down, spending merit, unlocking
 * talents, pills, the shop, offline time, sound settings, and closed windows no longer reacting to
 * events. Most facts call HeroManager.share and the other singletons directly and then check
 * AchNum, the bag and the screen text. ES3.Save plants saved values, and GameHost.Launch and
 * GameHost.Quit restart and quit the game, so state kept across runs can be checked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityGameFramework.Runtime;
using Xunit;

public class MainViewRuleTests
{
    /// <summary>
    /// SANGUO666 gives 666 once. A repeat and the unknown SANGUO both give 礼包码无效 and leave 666.
    /// After the relaunch the used code still fails, so use must persist, while TAOYUAN adds 100 to
    /// reach 766.
    /// </summary>
    [Fact]
    public void EachGiftCodeIsUsedOnceEvenAfterARestartAndUnknownOnesGiveNothing()
    {
        Play.Start();
        HeroManager.share.验证礼包码("SANGUO666");
        string screen = GameHost.Screen();
        Assert.True(Play.Top(screen, "TipsWindow"), screen);
        Assert.Contains("你获得了666功勋", screen);
        HeroManager.share.验证礼包码("SANGUO666");
        Assert.Contains("礼包码无效", GameHost.Screen());
        HeroManager.share.验证礼包码("SANGUO");
        Assert.Contains("礼包码无效", GameHost.Screen());
        Assert.Equal(666, HeroManager.share.AchNum);
        GameHost.Launch();
        HeroManager.share.验证礼包码("SANGUO666");
        Assert.Contains("礼包码无效", GameHost.Screen());
        HeroManager.share.验证礼包码("TAOYUAN");
        Assert.Contains("你获得了100功勋", GameHost.Screen());
        Assert.Equal(766, HeroManager.share.AchNum);
    }

    /// <summary>
    /// Merit doubles per level from 10: levels 0 to 4 pay 0, 10, 20, 40, 80. Two copies are saved
    /// and exactly one must remain, so only one entry is removed. The message is checked only when
    /// merit is above 0.
    /// </summary>
    [Theory]
    [InlineData(0, 0)]
    [InlineData(1, 10)]
    [InlineData(2, 20)]
    [InlineData(3, 40)]
    [InlineData(4, 80)]
    public void BreakingDownAnItemPaysByItsLevelAndRemovesOnlyIt(int level, int merit)
    {
        Play.MainView();
        Equipment item = HeroManager.share.makeEquipment(level, "坐骑");
        HeroManager.share.saveEquipment(item);
        HeroManager.share.saveEquipment(item);
        Play.Click("bag");
        Play.Click("book");
        Play.Click("list/0");
        string screen = Play.Click("breakDown");
        Assert.Equal(merit, HeroManager.share.AchNum);
        Assert.Equal(merit > 0, screen.Contains("你获得了功勋*" + merit + "。"));
        Assert.Equal(item.name, Assert.Single(HeroManager.share.getEquipments("坐骑")).name);
    }

    /// <summary>
    /// 51 against 50 fails and spends nothing, while exactly 50 succeeds and leaves 0.
    /// </summary>
    [Fact]
    public void MeritIsSpentOnlyWhenThereIsEnoughAndAHeroCostsItsUnlockType()
    {
        Play.MainView();
        HeroManager.share.AchNum = 50;
        Assert.False(HeroManager.share.useHeroPoint(51));
        Assert.Equal(50, HeroManager.share.AchNum);
        Assert.True(HeroManager.share.useHeroPoint(50));
        Assert.Equal(0, HeroManager.share.AchNum);

        // The edited list is saved under Heroes with ES3. At 299, confirm opens LockHeroWindow and
        // changes nothing. At 301 it charges 300, leaving 1, and unlocks 曹操 but not 孙坚.
        // unlockHero(3) must then unlock every hero.
        List<HeroData> heroes = HeroManager.share.getHeroDatas();
        heroes[1].unlockType = 300;
        ES3.Save("Heroes", heroes);
        HeroManager.share.AchNum = 299;
        Play.Click("chengjiu");
        Play.Click("confirm");
        string screen = Play.Click("list/2");
        Assert.Contains("confirm/text: 300", screen);
        screen = Play.Click("confirm");
        Assert.True(Play.Top(screen, "LockHeroWindow"), screen);
        Assert.Equal(0, HeroManager.share.getHeroData("曹操").isStart);
        Assert.Equal(299, HeroManager.share.AchNum);
        HeroManager.share.AchNum = 301;
        Play.Click("confirm");
        Assert.Equal(1, HeroManager.share.AchNum);
        Assert.Equal(1, HeroManager.share.getHeroData("曹操").isStart);
        Assert.Equal(0, HeroManager.share.getHeroData("孙坚").isStart);
        HeroManager.share.unlockHero(3);
        Assert.All(HeroManager.share.getHeroDatas(), hero => Assert.Equal(1, hero.isStart));
    }

    /// <summary>
    /// Talent 1 of any hero is open, and talent n opens only after talent n-1 of the same hero is
    /// unlocked. With rareNum 2, the first watch gives watchNum 1 and stays locked, and the second
    /// watch unlocks it.
    /// </summary>
    [Fact]
    public void ATalentOpensAfterTheOneBeforeAndUnlocksWhenItsWatchesReachItsRareNum()
    {
        Play.Start();
        List<Talent> talents = HeroManager.share.getHeroTalents("刘备");
        Talent second = talents.Find(x => x.num == "2");
        Talent third = talents.Find(x => x.num == "3");
        Assert.True(HeroManager.share.checkTalentIsCanUnlock(talents.Find(x => x.num == "1")));
        Assert.False(HeroManager.share.checkTalentIsCanUnlock(second));
        HeroManager.share.unlockTalents("刘备", talents.Find(x => x.num == "1").name);
        Assert.True(HeroManager.share.checkTalentIsCanUnlock(second));
        Assert.False(HeroManager.share.checkTalentIsCanUnlock(third));
        Assert.True(HeroManager.share.checkTalentIsCanUnlock(HeroManager.share.getHeroTalents("曹操").Find(x => x.num == "1")));

        Assert.Equal(2, third.rareNum);
        Talent watched = HeroManager.share.addTalentWatchNum(third);
        Assert.Equal(1, watched.watchNum);
        Assert.Equal(0, watched.isUnlock);
        Assert.Single(HeroManager.share.getHeroUnLockTalents("刘备"));
        watched = HeroManager.share.addTalentWatchNum(third);
        Assert.Equal(1, watched.isUnlock);
        Assert.Contains(HeroManager.share.getHeroUnLockTalents("刘备"), x => x.name == third.name);
        Assert.Empty(HeroManager.share.getHeroUnLockTalents("曹操"));
    }

    /// <summary>
    /// Each pill raises one slot of [ITG, MLT, LOY, FRC] by one for 曹操 only; 刘备 is compared before
    /// and after. The pill must be used up, leaving 传国玉玺 as the only 宝物.
    /// </summary>
    [Theory]
    [InlineData("青鸾丹", 0)]
    [InlineData("天龙丹", 1)]
    [InlineData("彩凤丹", 2)]
    [InlineData("玄猿丹", 3)]
    public void APillRaisesItsOwnStatOfTheGivenHeroByOne(string pill, int stat)
    {
        Play.Start();
        Func<HeroData, int[]> stats = hero => new[] { hero.ITG, hero.MLT, hero.LOY, hero.FRC };
        HeroManager.share.saveEquipment(HeroManager.share.equipmentData.Find(x => x.name == pill));
        HeroManager.share.saveEquipment(HeroManager.share.equipmentData.Find(x => x.name == "传国玉玺"));
        int[] expected = stats(HeroManager.share.getHeroData("曹操"));
        expected[stat]++;
        int[] other = stats(HeroManager.share.getHeroData("刘备"));
        HeroManager.share.服用丹药(HeroManager.share.equipmentData.Find(x => x.name == pill), HeroManager.share.getHeroData("曹操"));
        Assert.Equal(expected, stats(HeroManager.share.getHeroData("曹操")));
        Assert.Equal(other, stats(HeroManager.share.getHeroData("刘备")));
        Assert.Equal("传国玉玺", Assert.Single(HeroManager.share.getEquipments("宝物")).name);
    }

    /// <summary>
    /// Box 1, 2, 4 and 5 cost 20, 50, 200 and 400. Each puts one item of level box-1 into an empty
    /// bag.
    /// </summary>
    [Theory]
    [InlineData(1, 20)]
    [InlineData(2, 50)]
    [InlineData(4, 200)]
    [InlineData(5, 400)]
    public void EachBoxCostsItsPriceAndGivesOneItemOfTheLevelBelow(int box, int price)
    {
        Play.MainView();
        HeroManager.share.AchNum = 1000;
        Assert.Contains("box_" + box + "/text: " + price + "\n", Play.Click("shop"));
        Play.Click("box_" + box);
        Assert.Equal(1000 - price, HeroManager.share.AchNum);
        Assert.Equal(box - 1, Assert.Single(Play.Bag()).level);
    }

    /// <summary>
    /// The rare item costs 300, taking 1000 to 700, and shows 已售罄 on the next visit without a
    /// second charge. Ten draws cost 500, leaving 200. The ten names are the lines after the 你获得了：
    /// header, and the tenth must be level 2, making 11 bag items.
    /// </summary>
    [Fact]
    public void TheRarePillSellsOnceAndTenDrawsEndInALevelTwoItem()
    {
        Play.MainView();
        HeroManager.share.AchNum = 1000;
        Play.Click("shop");
        Assert.Equal("丹药", HeroManager.share.shopRareItem.secType);
        Play.Click("rare_buy");
        Play.Click("back");
        string screen = Play.Click("rare_buy");
        Assert.Contains("已售罄", screen);
        Assert.Equal(700, HeroManager.share.AchNum);
        Assert.Single(Play.Bag());
        Play.Click("back");
        screen = Play.Click("ten");
        Assert.Equal(200, HeroManager.share.AchNum);
        string[] names = screen.Substring(screen.IndexOf("你获得了：", StringComparison.Ordinal)).Split('\n').Skip(1).Take(10).ToArray();
        Assert.Equal(2, HeroManager.share.equipmentData.Find(x => x.name == names[9]).level);
        Assert.Equal(11, Play.Bag().Count);
    }

    /// <summary>
    /// A QuitTime 89.9 minutes ago counts as 89 whole minutes, for which 获取离线的时辰 gives 2. A
    /// QuitTime ten minutes ahead gives 0 minutes and, after Settle, raises the 检测到时间作弊 event. Quit
    /// must save a time within five seconds of now.
    /// </summary>
    [Fact]
    public void OfflineMinutesCountWholeMinutesAndAFutureQuitTimeIsCheating()
    {
        Play.Start();
        bool cheated = false;
        GameEntry.GetComponent<EventComponent>().Subscribe(检测到时间作弊.EventId, (sender, e) => cheated = true);
        Assert.Equal(0, OfflineTimeManager.Instance.GetOfflineTimeToInt(TimeType.Minute));
        ES3.Save("QuitTime", DateTime.Now.AddMinutes(-89.9));
        Assert.Equal(89, OfflineTimeManager.Instance.GetOfflineTimeToInt(TimeType.Minute));
        Assert.Equal(2, HeroManager.share.获取离线的时辰());
        GameHost.Settle();
        Assert.False(cheated);
        ES3.Save("QuitTime", DateTime.Now.AddMinutes(10));
        Assert.Equal(0, OfflineTimeManager.Instance.GetOfflineTimeToInt(TimeType.Minute));
        GameHost.Settle();
        Assert.True(cheated);
        GameHost.Quit();
        Assert.InRange((DateTime.Now - ES3.Load<DateTime>("QuitTime")).TotalSeconds, 0, 5);
    }

    /// <summary>
    /// With music off, PlayMusic2 must not play. Turning music back on resumes music2, the last one
    /// asked for, and not music1. Stopping music2 while music is off leaves nothing to resume.
    /// sound_btn does the same for effects.
    /// </summary>
    [Fact]
    public void SoundFollowsTheSettingsAndResumesOnlyTheMusicLastAskedFor()
    {
        Play.MainView();
        SoundManager sound = SoundManager.share;
        Assert.True(sound.pageEffect.isPlaying);
        Play.Click("setting");
        Play.Click("music_btn");
        sound.StopMusic1();
        sound.PlayMusic2();
        Assert.False(sound.music2.isPlaying);
        Play.Click("music_btn");
        Assert.True(sound.music2.isPlaying);
        Assert.False(sound.music1.isPlaying);
        Play.Click("music_btn");
        Assert.False(sound.music2.isPlaying);
        sound.StopMusic2();
        Play.Click("music_btn");
        Assert.False(sound.music1.isPlaying || sound.music2.isPlaying);

        Play.Click("sound_btn");
        sound.pageEffect.Stop();
        sound.PlayPage();
        sound.PlayGetHeroEffect();
        Assert.False(sound.pageEffect.isPlaying || sound.getHeroEffect.isPlaying);
        Play.Click("sound_btn");
        sound.PlayPage();
        Assert.True(sound.pageEffect.isPlaying);
    }

    /// <summary>
    /// After talents and hero select are closed, setting AchNum to 500 must leave both ach_num
    /// labels at 0.
    /// </summary>
    [Fact]
    public void AClosedWindowNoLongerAnswersTheEventsItListenedTo()
    {
        Play.MainView();
        Equipment weapon = HeroManager.share.makeEquipment(1, "武器");
        HeroManager.share.saveEquipment(weapon);
        Play.Click("chengjiu");
        Play.Click("confirm");
        FairyGUI.GComponent heroSelect = GameHost.Top();
        string itg = heroSelect.GetChild("itg").text;
        Play.Click("talent_btn");
        FairyGUI.GComponent talents = GameHost.Top();
        Play.Click("modal");
        Play.Click("closeButton");
        HeroManager.share.AchNum = 500;
        GameHost.Settle();
        Assert.Equal("0", talents.GetChild("ach_num").text);
        Assert.Equal("0", heroSelect.GetChild("ach_num").text);

        // After both goBack clicks, a pill that changes 刘备 must rebuild neither the old hero list
        // nor the old itg label.
        Play.Click("start");
        FairyGUI.GComponent heroes = GameHost.Top();
        FairyGUI.GObject first = heroes.GetChild("list").asList.GetChildAt(0);
        Play.Click("list/0/confirm");
        FairyGUI.GComponent status = GameHost.Top();
        Play.Click("goBack");
        Play.Click("goBack");
        Equipment pill = HeroManager.share.equipmentData.Find(x => x.name == "青鸾丹");
        HeroManager.share.saveEquipment(pill);
        HeroManager.share.服用丹药(pill, HeroManager.share.getHeroData("刘备"));
        GameHost.Settle();
        Assert.Same(first, heroes.GetChild("list").asList.GetChildAt(0));
        Assert.Equal(itg, heroSelect.GetChild("itg").text);

        // Equipping the weapon on a new status window must not change the old status window's
        // weapon_list.
        Play.Click("start");
        Play.Click("list/0/confirm");
        Play.Click("weapon_list/1");
        Play.Click("list/0");
        Assert.Contains("weapon_list/1/name: " + weapon.name, Play.Click("use"));
        Assert.NotEqual(weapon.name, status.GetChild("weapon_list").asCom.GetChildAt(1).asCom.GetChild("name").text);
    }
}
