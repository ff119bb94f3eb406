/*
 * Gives the tests a small vocabulary over GameHost's text interface: a screen is a string whose
 * first line is "== Name ==", and input is a path string. NewSave points the game at a fresh
 * temporary save folder through the GAME_SAVE_DIR environment variable. Start, MainView and Life
 * build on each other to reach the game's entry points. Until and Next walk through a life
 * automatically.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static string NewSave()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_SAVE_DIR", folder);
        return folder;
    }

    public static string Start()
    {
        NewSave();
        GameHost.Launch();
        return GameHost.Screen();
    }

    public static string MainView()
    {
        Start();
        return Click("confirm");
    }

    /// <summary>
    /// Only the opening header counts, so a window named further down the screen does not match.
    /// </summary>
    public static bool Top(string screen, string component)
    {
        return screen.StartsWith("== " + component + " ==");
    }

    public static List<Equipment> Bag()
    {
        HeroManager share = HeroManager.share;
        return share.getEquipments("武器").Concat(share.getEquipments("坐骑")).Concat(share.getEquipments("宝物")).ToList();
    }

    public static string Click(string path)
    {
        // GameHost.Input returns an empty string on success, so any message makes the click fail.
        Assert.Equal("", GameHost.Input(path));
        return GameHost.Screen();
    }

    /// <summary>
    /// Reaches the first screen of a new life using the first hero and random stats.
    /// </summary>
    public static string Life()
    {
        Start();
        Click("confirm");
        Click("start");
        Click("list/0/confirm");
        Click("randomStatus");
        Click("confirm");
        return Click("confirm");
    }

    /// <summary>
    /// Clicks at most steps times; when choose is missing or returns null, Next picks the click,
    /// and the final assert shows the last screen if the goal was not reached.
    /// </summary>
    public static string Until(Func<string, bool> reached, Func<string, string> choose = null, int steps = 600)
    {
        string screen = GameHost.Screen();
        for (int i = 0; i < steps && !reached(screen); i++)
        {
            screen = Click(choose?.Invoke(screen) ?? Next(screen));
        }
        Assert.True(reached(screen), screen);
        return screen;
    }

    public static string Next(string screen)
    {
        // Extracts the top window's name, for example "== Main ==" gives Substring(3, 7 − 3),
        // which is "Main".
        string top = screen.Substring(3, screen.IndexOf(" ==", StringComparison.Ordinal) - 3);
        switch (top)
        {
            case "LifeSimulator":
                // A pending choice in the first info entry is taken; otherwise the info list
                // itself is clicked.
                return screen.Contains("info_list/0/choseList/0 [button]") ? "info_list/0/choseList/0" : "info_list";
            case "EventShowWindow":
                return "choseList/0";
            case "SkillLearnWindow":
                return "close";
            case "TipsWindow":
                return "back";
            case "RemakeReward":
                return "item_1";
            default:
                return "confirm";
        }
    }
}
