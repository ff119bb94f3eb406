/*
 * Drives the game's main-screen features end to end through the Play helpers and GameHost, and
 * checks the results both on the text screen and in the HeroManager, LifeManager and SoundManager
 * singletons. Each test starts from a fresh save folder, either through Play.MainView or through
 * Play.NewSave followed by GameHost.Launch. Values written with ES3.Save before Launch let a test
 * set up the start-up state it needs. Merit amounts are checked after each purchase, so the costs
 * can be read from the differences between consecutive asserts.
 */
using System;
using System.IO;
using FairyGUI;
using Xunit;

public class MainViewTests
{
    [Fact]
    public void TimeAwayGivesItsOfflineRewardAndAFutureQuitTimeNone()
    {
        // NewSave must run before the ES3 values are seeded, so both halves of the test start from
        // their own empty save.
        Play.NewSave();
        // With NewGuyStart1 already true, launch skips the first-run tip that StartTests expects
        // on a new save.
        ES3.Save("NewGuyStart1", true);
        // A quit time 125 minutes in the past must yield the offline window, its text and exactly
        // 4 merit after confirming.
        ES3.Save("QuitTime", DateTime.Now.AddMinutes(-125));
        GameHost.Launch();
        string screen = GameHost.Screen();
        Assert.True(Play.Top(screen, "OfflineRewardsWindow"), screen);
        Assert.Contains("4个时辰", screen);
        Play.Click("confirm");
        Assert.Equal(4, HeroManager.share.AchNum);

        Play.NewSave();
        ES3.Save("NewGuyStart1", true);
        // A quit time in the future must give no reward and no window, so launch lands directly on
        // Main with merit still 0.
        ES3.Save("QuitTime", DateTime.Now.AddHours(5));
        GameHost.Launch();
        Assert.True(Play.Top(GameHost.Screen(), "Main"));
        Assert.Equal(0, HeroManager.share.AchNum);
    }

    [Fact]
    public void ItemsBreakDownForMeritByLevel()
    {
        Play.MainView();
        HeroManager.share.saveEquipment(HeroManager.share.makeEquipment(2, "武器"));
        Play.Click("bag");
        // Clicking the weapon tab must list the saved item as list/0.
        string screen = Play.Click("weapon");
        Assert.Contains("list/0 [button]", screen);
        Assert.True(Play.Top(Play.Click("list/0"), "EquipmentBreakDownWindow"));
        screen = Play.Click("breakDown");
        Assert.Contains("你获得了功勋*", screen);
        Assert.True(HeroManager.share.AchNum > 0);
        // Breaking the item down both pays merit and removes it from the weapon list.
        Assert.Empty(HeroManager.share.getEquipments("武器"));
    }

    [Fact]
    public void TheShopSellsForMeritAndRefusesWhenShort()
    {
        Play.MainView();
        Play.Click("shop");
        // With a new save's merit, the ten-item purchase is refused with the shortage message
        // instead of failing the click.
        Assert.Contains("功勋不足", Play.Click("ten"));
        Play.Click("back");
        HeroManager.share.AchNum = 1000;
        string screen = Play.Click("box_3");
        Assert.True(Play.Top(screen, "OpenBoxWindow"), screen);
        Play.Click("confirm");
        // Merit is traced as 1000 − 100 (box) = 900, − 300 (rare item) = 600, and − 500 (ten
        // items) = 100.
        Assert.Equal(900, HeroManager.share.AchNum);
        // The rare item's name is read before buying, so the test can find that item among the
        // treasures afterwards.
        string rare = HeroManager.share.shopRareItem.name;
        Play.Click("rare_buy");
        Assert.Equal(600, HeroManager.share.AchNum);
        Assert.Contains(HeroManager.share.getEquipments("宝物"), x => x.name == rare);
        Play.Click("back");
        Play.Click("ten");
        Assert.Equal(100, HeroManager.share.AchNum);
        // The bag total spans weapons, mounts and treasures, as collected by Play.Bag.
        Assert.Equal(12, Play.Bag().Count);
    }

    [Fact]
    public void LockedHeroesUnlockForMeritOrAnAdAndCanBeChosen()
    {
        Play.MainView();
        Play.Click("chengjiu");
        Play.Click("confirm");
        HeroManager.share.AchNum = 600;
        // The third hero is locked, so clicking it opens the unlock window instead of selecting
        // it.
        string screen = Play.Click("list/2");
        Assert.True(Play.Top(screen, "LockHeroWindow"), screen);
        Play.Click("confirm");
        // Unlocking with merit costs 500, leaving 100 of 600.
        Assert.Equal(100, HeroManager.share.AchNum);
        Play.Click("list/3");
        Play.Click("adButton");
        // After the merit unlock and the ad unlock, every hero must report isStart of 1.
        Assert.All(HeroManager.share.getHeroDatas(), hero => Assert.Equal(1, hero.isStart));
        Play.Click("closeButton");
        screen = Play.Click("start");
        Assert.Contains("list/2/name: 孙坚", screen);
    }

    [Fact]
    public void TalentsUnlockInOrderAndShapeTheNextLife()
    {
        Play.MainView();
        HeroManager.share.AchNum = 500;
        Play.Click("chengjiu");
        Play.Click("confirm");
        Play.Click("talent_btn");
        Play.Click("t2");
        // GameHost.Input is called directly because Play.Click would fail here: a disabled button
        // returns a message instead of an empty string.
        Assert.Equal("Disabled: payButton\n", GameHost.Input("payButton"));
        // Talent 2 cannot be bought before talent 1, so nothing is unlocked yet.
        Assert.Empty(HeroManager.share.getHeroUnLockTalents("刘备"));
        Play.Click("modal");
        Play.Click("t1");
        Play.Click("payButton");
        // The first talent costs 400, leaving 100 of 500.
        Assert.Equal(100, HeroManager.share.AchNum);
        Talent first = Assert.Single(HeroManager.share.getHeroUnLockTalents("刘备"));
        Play.Click("t2");
        Talent second = HeroManager.share.getHeroTalents("刘备").Find(x => x.num == "2");
        // Talent 2 is unlocked only after rareNum ad clicks, one per loop pass.
        for (int i = 0; i < second.rareNum; i++)
        {
            Play.Click("adButton");
        }
        Assert.Equal(2, HeroManager.share.getHeroUnLockTalents("刘备").Count);

        // Relaunching without a new save keeps the unlocked talents, and the life started next
        // must carry the first talent and at least its money.
        GameHost.Launch();
        Play.Click("start");
        Play.Click("list/0/confirm");
        Play.Click("randomStatus");
        Play.Click("confirm");
        Assert.Contains(LifeManager.share.talents, x => x.name == first.name);
        Assert.True(LifeManager.share.Money >= first.money);

        // Every talent apart from 1 and 2 is unlocked directly, to check how they change stat
        // allocation in the next life.
        foreach (Talent talent in HeroManager.share.getHeroTalents("刘备").FindAll(x => x.num != "1" && x.num != "2"))
        {
            HeroManager.share.unlockTalents("刘备", talent.name);
        }
        GameHost.Launch();
        Play.Click("start");
        Assert.Contains("leftStatus: 剩余属性点：20", Play.Click("list/0/confirm"));
        // The all button puts the 20 remaining points into the first stat, which then shows 23
        // with 0 points left, and FRC ends at 25.
        string screen = Play.Click("list/0/all");
        Assert.Contains("list/0/text: 23", screen);
        Assert.Contains("leftStatus: 剩余属性点：0", screen);
        Play.Click("confirm");
        Assert.Equal(25, LifeManager.share.FRC);
    }

    [Fact]
    public void APillRaisesAStatOfItsHero()
    {
        Play.MainView();
        HeroManager.share.saveEquipment(HeroManager.share.makeEquipment(4, "宝物", "丹药"));
        HeroData hero = HeroManager.share.getHeroData("刘备");
        Play.Click("start");
        // The first drag opens a one-time tip, and only the next click on the hero opens the drag
        // window.
        Assert.True(Play.Top(Play.Click("list/0/drag"), "NewGuyStart4Window"));
        Play.Click("confirm");
        Assert.True(Play.Top(Play.Click("list/0"), "DragWindow"));
        Play.Click("use");
        HeroData after = HeroManager.share.getHeroData("刘备");
        // The pill must raise the sum of the four stats by exactly 1 and be used up.
        Assert.Equal(hero.FRC + hero.ITG + hero.LOY + hero.MLT + 1, after.FRC + after.ITG + after.LOY + after.MLT);
        Assert.Empty(HeroManager.share.getEquipments("宝物"));
    }

    [Fact]
    public void SettingsSwitchMusicAndSoundAndPersist()
    {
        Play.MainView();
        Assert.True(SoundManager.share.music1.isPlaying);
        Play.Click("setting");
        Play.Click("music_btn");
        Assert.False(SoundManager.share.music1.isPlaying);
        Play.Click("sound_btn");
        Assert.False(GRoot.inst.soundEnabled);
        // Relaunching on the same save must keep both music and sound off.
        GameHost.Launch();
        Assert.False(SoundManager.share.music1.isPlaying);
        Assert.False(GRoot.inst.soundEnabled);
        Play.Click("setting");
        Play.Click("music_btn");
        Assert.True(SoundManager.share.music1.isPlaying);
    }

    [Fact]
    public void AgeTipShows()
    {
        Play.MainView();
        string screen = Play.Click("age_tips");
        Assert.True(Play.Top(screen, "GameTipWindow"), screen);
        Assert.Contains("适龄提示", screen);
        Assert.True(Play.Top(Play.Click("confirm"), "Main"));
    }

    [Fact]
    public void AGiftCodeGivesItsMeritOnce()
    {
        Play.MainView();
        Play.Click("share_item");
        Play.Click("confirm");
        Assert.True(Play.Top(GameHost.Screen(), "GiftWindow"));
        // An input path of the form "name = text" types the gift code into the field.
        Play.Click("input_text = TAOYUAN");
        Assert.Contains("你获得了100功勋", Play.Click("confirm"));
        Play.Click("back");
        // The same code entered again is refused, and merit stays at the 100 from the first use.
        Assert.Contains("礼包码无效", Play.Click("confirm"));
        Assert.Equal(100, HeroManager.share.AchNum);
    }

    [Fact]
    public void ShareOpensTheGroupPage()
    {
        Play.MainView();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured because opening a URL shows up as an OpenURL line on the
        // console rather than on the screen.
        Console.SetOut(output);
        Play.Click("share_word");
        // The original writer is restored before the assert.
        Console.SetOut(console);
        Assert.StartsWith("OpenURL: https://jq.qq.com/", output.ToString());
    }
}
