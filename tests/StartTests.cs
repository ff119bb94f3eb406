/*
 * Checks the first launch of a new save: a loading tip, a one-time first-run tip, then the main
 * screen with its buttons and loaded heroes. It also checks that the rank button shows a tip that
 * leads back to Main.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartShowsTipMainViewAndFirstRunTipOnce()
    {
        string screen = Play.Start();
        Assert.False(string.IsNullOrEmpty(GameHost.LoadingTip.text));
        Assert.StartsWith("== NewGuyStart1Window ==", screen);
        screen = Play.Click("confirm");
        Assert.StartsWith("== Main ==", screen);
        foreach (string button in new[] { "start", "bag", "shop", "chengjiu", "setting", "age_tips", "rankButton", "share_word", "share_item" })
        {
            Assert.Contains(button + " [button]", screen);
        }
        Assert.NotEmpty(HeroManager.share.heroDataes);

        // Quitting and relaunching without NewSave reuses the same save, so the first-run tip must
        // not appear again.
        GameHost.Quit();
        GameHost.Launch();
        Assert.StartsWith("== Main ==", GameHost.Screen());
    }

    [Fact]
    public void RankSaysComingSoon()
    {
        Play.Start();
        Play.Click("confirm");
        string screen = Play.Click("rankButton");
        Assert.StartsWith("== TipsWindow ==", screen);
        Assert.Contains("即将上线", screen);
        // Back closes the tip and returns to Main.
        Assert.StartsWith("== Main ==", Play.Click("back"));
    }
}
