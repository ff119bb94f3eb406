using System;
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

    public static string Click(string path)
    {
        Assert.Equal("", GameHost.Input(path));
        return GameHost.Screen();
    }
}
