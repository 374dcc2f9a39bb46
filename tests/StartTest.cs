// The start up to the home screen, and a second launch on the same profile.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class StartTest : GameTest
{
    [Fact]
    public void BootsToTheHomeScreenThenASecondLaunchKeepsTheProfileAndTheDatabase()
    {
        Boot();
        Assert.Equal("init", Player.SceneName);
        // The scene is "init" at boot, and the 6-second wait prints no output.
        Assert.Equal("", Play("wait 6"));
        string screen = Play("show");
        Assert.StartsWith("scene: start", screen);
        Assert.Contains("[ViewStart]", screen);
        Assert.Contains("dailyPanel(Clone) [DailyPanel]", screen);
        Assert.Contains("day7 [DailyButton]", screen);
        Assert.Contains("CoinNum: \"+500\"", screen);
        Assert.Equal("BGmenu", BGMPlayer.GetAudioSource().clip.name);
        Assert.True(UserData.GetInstance().HaveEquipHero(1));
        // The database file is created in the test's own profile folder.
        string db = Path.Combine(dataPath, "Archery_config.sqlite");
        Assert.True(File.Exists(db));

        Play("call DailyPanel.OnClickSign", "wait 1");
        DateTime old = new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Backdating the file shows whether the second launch writes to it: its time must stay the
        // same.
        File.SetLastWriteTimeUtc(db, old);
        Relaunch();
        screen = Play("wait 6", "show");
        Assert.StartsWith("scene: start", screen);
        Assert.DoesNotContain("DailyPanel", screen);
        // The relaunch keeps the signed day and its 100 coins, so no daily panel opens.
        Assert.Contains("coin [CoinUpdater]: \"100\"", screen);
        Assert.Equal(old, File.GetLastWriteTimeUtc(db));
    }
}
