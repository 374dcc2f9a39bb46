// The battle's pause panel (resume, retry, menu, its settings page) and the control hand switched mid-battle.
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class PauseTest : GameTest
{
    /// <summary>
    /// The route from launch through the map into level 1, block 0.
    /// </summary>
    static readonly string[] Level1 = Seq(ToMap, Level(0));

    /// <summary>
    /// The settings page sits at y 0 when shown and at y 1800 when closed.
    /// </summary>
    static float SettingY() { return One<PausePanel>().bgSetting.anchoredPosition.y; }

    [Fact]
    public void PauseResumesRetriesGoesToTheMapAndItsSettingsPageSwitches()
    {
        Boot();
        AudioSource bgm = BGMPlayer.GetAudioSource();
        Play(Level1.Concat(new[] { "mouse 1500 400", "call PowerButton.OnPointerDown", "wait 0.1" }).ToArray());
        // While the power button is held, pause is not interactable; after the release it opens.
        Assert.Equal("(pause is not interactable)\n", Play("call ViewGame.OnPauseClick"));
        string s = Play("call PowerButton.OnPointerUp", "wait 0.1", "call ViewGame.OnPauseClick", "wait 1", "show");
        Assert.Contains("pausePanel(Clone) [PausePanel]\n      resume", s);
        // Pausing stops the BGM, and resuming starts it again.
        Assert.False(bgm.isPlaying);
        s = Play("call PausePanel.OnClickResume", "wait 1", "show");
        Assert.DoesNotContain("PausePanel", s);
        Assert.True(bgm.isPlaying);

        s = Play("call ViewGame.OnPauseClick", "wait 1", "call PausePanel.OnClickSetting", "wait 1", "call MyToggle[0].OnClick", "call MyToggle[1].OnClick", "show");
        Assert.Contains("Sound [MyToggle, ButtonSound]\n        off: \"SOUND OFF\"\n      Music [MyToggle, ButtonSound]\n        off: \"MUSIC OFF\"", s);
        // Both toggles are off, so the sum of the two prefs is 0.
        Assert.Equal(0, PlayerPrefs.GetInt("effect") + PlayerPrefs.GetInt("music"));
        Assert.Equal(0f, SettingY());
        Play("call PausePanel.OnClickClose", "wait 1");
        Assert.Equal(1800f, SettingY());

        // Retry restarts the stage from its STAGE 1 info panel and closes the pause panel.
        s = Play("call PausePanel.OnClickRetry", "wait 1", "show");
        Assert.Contains("level: \"STAGE 1\"", s);
        Assert.DoesNotContain("PausePanel", s);
        // Menu from the pause panel returns to the map.
        s = Play("call StageInfo.OnClickOK", "wait 6", "call ViewGame.OnPauseClick", "wait 1", "call PausePanel.OnClickMenu", "wait 3", "show");
        Assert.StartsWith("scene: map", s);
    }

    [Fact]
    public void TheBackKeyResumesFromThePausePageAndLeavesTheSettingsPage()
    {
        Boot();
        // A back press 0.1 s after the pause tap leaves the panel open.
        Play(Level1.Concat(new[] { "call ViewGame.OnPauseClick", "wait 0.1", "key Escape", "wait 1" }).ToArray());
        Assert.NotEmpty(Game.Find("PausePanel"));
        Play("call PausePanel.OnClickSetting", "wait 1", "key Escape", "wait 1");
        // From the settings page the back key only closes that page and puts the pause page back
        // at the origin; a second press closes the panel and resumes the BGM.
        Assert.Equal(1800f, SettingY());
        Assert.Equal(Vector2.zero, One<PausePanel>().bg.anchoredPosition);
        Play("key Escape", "wait 1");
        Assert.Empty(Game.Find("PausePanel"));
        Assert.True(BGMPlayer.GetAudioSource().isPlaying);
    }

    [Fact]
    public void AfterAHandSwitchTheBackKeyGoesToTheOpenPausePanel()
    {
        Boot();
        // After the hand switch the back key still reaches the open pause panel: one panel
        // remains, with its settings page closed.
        Play(Seq(Level1, new[] { "call ViewGame.OnPauseClick", "wait 1", "call PausePanel.OnClickSetting", "wait 1", "call PausePanel.OnContrlClick", "key Escape", "wait 1" }));
        Assert.Single(Game.Find("PausePanel"));
        Assert.Equal(1800f, SettingY());
        Play("key Escape", "wait 1");
        Assert.Empty(Game.Find("PausePanel"));
        Assert.True(BGMPlayer.GetAudioSource().isPlaying);
    }

    [Fact]
    public void SwitchingTheHandMidBattleMirrorsTheCameraAndTheGameGoesOn()
    {
        Boot();
        Play(Level1);
        // Opens pause and its settings page, switches hand, closes settings, resumes and prints
        // the screen.
        string[] switchHand = { "call ViewGame.OnPauseClick", "wait 1", "call PausePanel.OnClickSetting", "wait 1", "call PausePanel.OnContrlClick",
            "call PausePanel.OnClickClose", "wait 1", "call PausePanel.OnClickResume", "wait 1", "show" };
        // The first switch replaces the game panel with gamePanelright and puts LookArrow at x
        // 22.5; the second switch returns it to gamePanel at x -22.5.
        Assert.Contains("    gamePanelright(Clone) [ViewGame]", Play(switchHand));
        Assert.Equal(new Vector3(22.5f, 2.51f, -8f), One<LookArrow>().transform.position);
        // A 260-pixel drag is the winning shot for level 1, per Shot; the battle must go on after
        // the switch.
        Play(Shot(260, 3.5f));
        Play("wait 5");
        Assert.Equal(2, GameConfig.GetInstance().ArrowNum);
        Assert.Contains("    gamePanel(Clone) [ViewGame]", Play(switchHand));
        Assert.Equal(new Vector3(-22.5f, 2.51f, -8f), One<LookArrow>().transform.position);
        Play(Shot(260, 3.5f));
        Assert.Equal(5, GameConfig.GetInstance().TotalBull);
        // Two switches leave "contrl" back at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("contrl"));
    }
}
