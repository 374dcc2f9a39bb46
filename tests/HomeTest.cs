// The home screen's jobs (daily sign-in, settings, coin panel, missions, back key, sound) and the rules they rest on.
using System;
using Host;
using UnityEngine;
using Xunit;

public class HomeTest : GameTest
{
    /// <summary>
    /// Prefix of the store item id; the tests append an item suffix such as "299" and pass the
    /// result to the SDKManager callbacks.
    /// </summary>
    const string Store = "bow.master.shooting.king.free.ios.";

    // Home screen, the daily panel signed and gone.
    string Home()
    {
        // Signing day 1 gives 100 coins from a start of 0, so each test that uses Home begins on
        // the home screen with 100 coins and no daily panel.
        Boot();
        return Play("wait 6", "call DailyPanel.OnClickSign", "wait 1", "show");
    }

    static string Day(string screen, int day)
    {
        // If the label is missing, i is -1 and Substring throws, which fails the test.
        int i = screen.IndexOf("day" + day + " [DailyButton]");
        // Cuts the text from this day's button up to the next CoinNum, so each check sees only
        // that day's own lines.
        return screen.Substring(i, screen.IndexOf("CoinNum", i) - i);
    }

    [Fact]
    public void DailySignInClaimsTodayOnce()
    {
        Boot();
        string s = Play("wait 6", "show");
        // On a fresh profile day 1 is today and day 2's collect button is off; the +500 found
        // below is day 7's reward.
        Assert.Contains("TODAY", Day(s, 1));
        Assert.Contains("Collect: \"COLLECT\" (off)", Day(s, 2));
        Assert.Contains("CoinNum: \"+500\"", s);
        s = Play("call DailyPanel.OnClickSign", "wait 1", "show");
        Assert.DoesNotContain("DailyPanel", s);
        Assert.Contains("coin [CoinUpdater]: \"100\"", s);
        // Reopened on the same day, no day is marked TODAY, and signing again must not add coins.
        s = Play("call ViewStart.OnClickDaily", "wait 1", "show");
        Assert.DoesNotContain("TODAY", s);
        s = Play("call DailyPanel.OnClickSign", "wait 1", "show");
        Assert.DoesNotContain("DailyPanel", s);
        Assert.Equal(100, UserData.GetInstance().GetCoin());
    }

    [Fact]
    public void SettingsSwitchesKeptInPrefs()
    {
        Home();
        // MyToggle[0] is the sound switch and MyToggle[1] the music switch; OnContrlClick flips
        // "contrl" from 1 to 2, and a second call sets it back to 1.
        string s = Play("call ViewStart.OnClickSetting", "wait 1", "call MyToggle[0].OnClick", "call MyToggle[1].OnClick",
            "call SettingPanel.OnContrlClick", "call SettingPanel.OnClickRestore", "wait 1", "show");
        Assert.Contains("SOUND OFF", s);
        Assert.Contains("MUSIC OFF", s);
        Assert.Contains("RESTORE", s);
        Assert.Equal(0, PlayerPrefs.GetInt("effect"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.Equal(2, PlayerPrefs.GetInt("contrl"));
        Assert.False(BGMPlayer.GetAudioSource().isPlaying);
        // Turning music on again restarts the BGM; the second hand switch returns "contrl" to 1.
        s = Play("call MyToggle[1].OnClick", "call SettingPanel.OnContrlClick", "call SettingPanel.OnClickClose", "wait 1", "show");
        Assert.DoesNotContain("SettingPanel", s);
        Assert.Equal(1, PlayerPrefs.GetInt("music"));
        Assert.Equal(1, PlayerPrefs.GetInt("contrl"));
        Assert.True(BGMPlayer.GetAudioSource().isPlaying);
        // The restore item "099" shows a success tip and sets "removead" to 1.
        Assert.Equal("Restore Success!", PayTip("OnClickSetting", "OnPaySuccess", "099"));
        Assert.Equal(1, PlayerPrefs.GetInt("removead"));
    }

    [Fact]
    public void CoinPanelBuysNothingHereTheStoreCallbackCredits()
    {
        Home();
        // None of the item buttons credit coins here, and the video button is off.
        string s = Play("call ViewStart.OnClickCoin", "wait 1", "call BuyCoinPanel.OnClickItem1", "call BuyCoinPanel.OnClickItem4",
            "call BuyCoinPanel.OnClickItem6", "call BuyCoinPanel.OnClickItem5", "wait 1", "show");
        Assert.Contains("video [ButtonSound] (off)", s);
        Assert.Contains("BuyCoinPanel", s);
        Assert.Equal(100, UserData.GetInstance().GetCoin());
        // Only the store success callback pays: item 299 gives 5,000 coins, so 100 becomes 5100,
        // and it also sets removead.
        SDKManager.GetInstance().OnPaySuccess(Store + "299");
        s = Play("wait 1", "show");
        Assert.DoesNotContain("BuyCoinPanel", s);
        Assert.Contains("You got 5,000 coins!", s);
        Assert.Equal(5100, UserData.GetInstance().GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("removead"));
        // The tip closes by itself within 3 seconds.
        Assert.DoesNotContain("CompleteTip", Play("wait 3", "show"));
        s = Play("call ViewStart.OnClickCoin", "wait 1", "call BuyCoinPanel.OnClickClose", "wait 1", "show");
        Assert.DoesNotContain("BuyCoinPanel", s);
        // After ads are removed, the coin panel no longer shows a RemoveAd entry.
        Assert.DoesNotContain("RemoveAd", Play("call ViewStart.OnClickCoin", "wait 1", "show"));
    }

    [Fact]
    public void MissionCountdownCompleteCollectNextOffer()
    {
        Home();
        string s = Play("call MissionButton.OnClickMission", "wait 1", "show");
        MissionPanel panel = One<MissionPanel>();
        // curIndex picks the offered mission from MissionData, and its name, time and reward drive
        // the checks below.
        MissionConfig m = GameData.GetInstance().MissionData[panel.curIndex];
        Assert.Contains("ButtonTxt: \"START\"", s);
        Assert.Contains("MissionTitle: \"" + m.name + "\"", s);
        Play("call MissionPanel.OnClickMid");
        // Backdates the start so that only 0.3 s of the mission's time remains by the real clock.
        Started(m.time - 0.3);
        s = Play("wait 1.1", "show");
        Assert.DoesNotContain("MissionPanel", s);
        // The simulated wait of 1.1 s does not move the real clock, so 0.3 s still remains and the
        // countdown shows 00:00:01; the button stays off until it ends.
        Assert.Contains("time: \"00:00:01\"", s);
        Assert.Contains("self [ButtonSound] (off)", s);
        // A real sleep of 400 ms uses up the remaining 0.3 s, and the next update shows COMPLETE.
        System.Threading.Thread.Sleep(400);
        Assert.Contains("time: \"COMPLETE\"", Play("wait 1.1", "show"));
        s = Play("call MissionButton.OnClickMission", "wait 1", "show");
        Assert.Contains("ButtonTxt: \"COLLECT\"", s);
        // a second tap while the panel slides out collects nothing more
        s = Play("call MissionPanel.OnClickMid", "call MissionPanel.OnClickMid", "wait 1", "show");
        // The reward is added once to the 100 coins.
        Assert.Equal(100 + m.reward, UserData.GetInstance().GetCoin());
        Assert.Contains("ButtonTxt: \"START\"", s);
        Assert.Contains("CangetMission: \"MISSION\"", s);
        // Starting the next offered mission turns the mission button off again.
        Assert.Contains("self [ButtonSound] (off)", Play("call MissionPanel.OnClickMid", "wait 1.1", "show"));
        Assert.NotEqual(0, UserData.GetInstance().GetLastMissionType());
    }

    [Fact]
    public void BackKeyClosesTheTopPanel()
    {
        Boot();
        // The back key closes the opening daily panel, and the test expects 100 coins afterwards,
        // the same as signing day 1.
        Play("wait 6", "key Escape", "wait 1");
        Assert.Equal(100, UserData.GetInstance().GetCoin());
        // Each panel in turn must open as a "Panel(Clone)" and close on one back press, leaving
        // the start scene.
        foreach (string open in new[] { "ViewStart.OnClickDaily", "ViewStart.OnClickCoin", "MissionButton.OnClickMission", "ViewStart.OnClickSetting" })
        {
            Assert.Contains("Panel(Clone)", Play("call " + open, "wait 1", "show"));
            string s = Play("key Escape", "wait 1", "show");
            Assert.DoesNotContain("Panel(Clone)", s);
            Assert.StartsWith("scene: start", s);
        }
        Assert.Equal(100, UserData.GetInstance().GetCoin());
        // None of these closes starts a mission or adds coins.
        Assert.Equal(0, UserData.GetInstance().GetLastMissionType());
        // With no panel open, the back key keeps the start scene.
        Assert.StartsWith("scene: start", Play("key Escape", "wait 1", "show"));
    }

    [Fact]
    public void MusicEffectsAndTapObeyTheSwitches()
    {
        Home();
        AudioSource bgm = BGMPlayer.GetAudioSource(), eff = EffectPlayer.GetAudioSource();
        Assert.Equal("BGmenu", bgm.clip.name);
        Assert.True(bgm.isPlaying);
        // Button taps play a "tap" clip through the AudioSource of that button's ButtonSound
        // object.
        AudioSource tap = ButtonOf("coinButton");
        Play("call ViewStart.OnClickCoin", "wait 1", "call BuyCoinPanel.OnClickClose", "wait 1");
        Assert.True(tap.isPlaying);
        Assert.Equal("tap", tap.clip.name);
        // oneShots counts one-shot plays, so one PLAY_EFFECT message gives 1.
        Effect();
        Assert.Equal(1, eff.oneShots);
        // Both switches go off, so the BGM stops, and the next tap and effect must stay silent.
        Play("call ViewStart.OnSoundClick", "call ViewStart.OnMusicClick", "wait 1");
        Assert.False(bgm.isPlaying);
        tap = ButtonOf("setting");
        Play("call ViewStart.OnClickSetting", "wait 1");
        Assert.False(tap.isPlaying);
        Effect();
        // A PLAY_BGM request while music is off keeps it silent but still sets the clip, so
        // switching music back on plays BGbattle.
        MSGCenter.GetInstance().RunListener("PLAY_BGM", new MicData("BGbattle", true));
        Play("wait 0.1");
        Assert.Equal(1, eff.oneShots);
        Assert.False(bgm.isPlaying);
        Play("call MyToggle[1].OnClick", "wait 1");
        Assert.True(bgm.isPlaying);
        Assert.Equal("BGbattle", bgm.clip.name);
    }

    [Fact]
    public void SignInCycleFollowsCalendarDaysAndRestartsAfterDaySeven()
    {
        DateTime today = DateTime.Now;
        Home();
        int coins = 100;
        for (int d = 2; d <= 8; d++)
        {
            // Even d values land at midnight and odd ones at 23.99 h, which is 23:59:24, so both
            // ends of a calendar day are tested.
            DateTime now = today.AddDays(d - 1).Date.AddHours(d % 2 == 0 ? 0 : 23.99);
            UserData.Now = () => now;
            // The cycle is 7 days long: d = 8 gives (8 - 1) % 7 + 1 = 1, starting a new round.
            int day = (d - 1) % 7 + 1;
            Assert.False(UserData.GetInstance().IsSignToday());
            Assert.Equal(day, UserData.GetInstance().GetSignDayIndex());
            string s = Play("call ViewStart.OnClickDaily", "wait 1", "show");
            for (int i = 1; i <= 7; i++)
            {
                Assert.Equal(i == day, Day(s, i).Contains("TODAY"));
                // Only the days before today are signed in this round.
                Assert.Equal(i < day, UserData.GetInstance().IsSign(i));
            }
            // The panel opened for inspection is closed with the back key, then reopened and
            // signed.
            Play("key Escape", "wait 1", "call ViewStart.OnClickDaily", "wait 1", "call DailyPanel.OnClickSign", "wait 1");
            coins += GameData.GetInstance().SignData[day].coin;
            Assert.Equal(coins, UserData.GetInstance().GetCoin());
            Assert.True(UserData.GetInstance().IsSign(day));
        }
        // Days 2 to 7 and then day 1 again add 150 + 200 + 250 + 300 + 400 + 500 + 100 to the
        // starting 100, giving 2000.
        Assert.Equal(100 + 150 + 200 + 250 + 300 + 400 + 500 + 100, coins);
        // A relaunch the same day opens no panel; the next day's first view opens it by itself.
        LoadingManager.curView = string.Empty;
        Boot();
        // Day 1 of the new round is already signed, so a relaunch on that day opens no daily
        // panel.
        Assert.DoesNotContain("DailyPanel", Play("wait 6", "show"));
        UserData.Now = () => today.AddDays(30);
        LoadingManager.curView = string.Empty;
        Boot();
        // Thirty days later the next day in order, day 2, is today, even after the gap.
        Assert.Contains("TODAY", Day(Play("wait 6", "show"), 2));
    }

    [Fact]
    public void MissionCompletesWhenItsWholeTimeHasPassed()
    {
        Home();
        UserData u = UserData.GetInstance();
        Assert.False(u.IsLastMissionComplete());
        // Mission 4 is started, and the backdated start below leaves 0.5 s of its 600 s.
        u.GetMission(4);
        Started(599.5);
        string s = Play("wait 1.1", "show");
        Assert.False(u.IsLastMissionComplete());
        Assert.Contains("time: \"00:00:01\"", s);
        // While the mission is running, the mission button ignores taps.
        Assert.Equal("(self is not interactable)\n", Play("call MissionButton.OnClickMission"));
        // A start exactly 600 s ago counts as complete.
        Started(600);
        Assert.True(u.IsLastMissionComplete());
        // GetTimeOffset counts whole seconds only: 2.999 s gives 2.
        Assert.Equal(2, UserData.GetTimeOffset(new DateTime(2000, 1, 1, 0, 0, 2, 999), new DateTime(2000, 1, 1)));
    }

    [Fact]
    public void StoreCallbacksCreditTheItemBought()
    {
        Home();
        Assert.Equal("You got 9,000 coins!\nAd Removed!", PayTip("OnClickCoin", "OnPaySuccess", "499"));
        Assert.Equal("You got 20,000 coins!\nAd Removed!", PayTip("OnClickCoin", "OnPaySuccess", "999"));
        Assert.Equal("You got 42,000 coins!\nAd Removed!", PayTip("OnClickCoin", "OnPaySuccess", "1999"));
        // 100 + 9,000 + 20,000 + 42,000 = 71,100 coins.
        Assert.Equal(71100, UserData.GetInstance().GetCoin());
        // A failed purchase shows a tip and credits nothing.
        Assert.Equal("Purchase failed!", PayTip("OnClickCoin", "OnPayFailed", "299"));
        Assert.Equal(71100, UserData.GetInstance().GetCoin());
        PlayerPrefs.DeleteKey("removead");
        // Both the pref and the static flag are cleared, so the 099 item below shows only the ad
        // message and credits no coins.
        SDKManager.RemoveAD = 0;
        Assert.Equal("Ad Removed!", PayTip("OnClickCoin", "OnPaySuccess", "099"));
        Assert.Equal(71100, UserData.GetInstance().GetCoin());
        Assert.Equal(1, PlayerPrefs.GetInt("removead"));
    }

    // Opens a panel, makes the store's call-back and returns the tip it shows.
    string PayTip(string open, string callback, string item)
    {
        Play("call ViewStart." + open, "wait 1");
        // The callback is looked up by name through reflection and given the full item id.
        typeof(SDKManager).GetMethod(callback).Invoke(SDKManager.GetInstance(), new object[] { Store + item });
        Play("wait 1");
        // The text is read before the 3-second wait, because the tip closes by then.
        string txt = One<CompleteTip>().showTxt.text;
        Play("wait 3");
        return txt;
    }

    static void Started(double secondsAgo)
    {
        // The start time is stored as DateTime ticks in a string, moved back by the given seconds
        // from now.
        PlayerPrefs.SetString("missiontime", DateTime.Now.AddSeconds(-secondsAgo).Ticks.ToString());
    }

    void Effect()
    {
        // The "equip" effect is sent through the message center, and the wait lets it play.
        MSGCenter.GetInstance().RunListener("PLAY_EFFECT", new MicData("equip", false));
        Play("wait 0.1");
    }

    static AudioSource ButtonOf(string name)
    {
        // Finds the ButtonSound whose object has this name and returns its AudioSource.
        return Game.Find("ButtonSound").Find(c => c.name == name).GetComponent<AudioSource>();
    }
}
