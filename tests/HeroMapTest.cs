// The hero select (swipe, arrows, buy or the coin panel, play) and the level map (pages, locks, medals, play).
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class HeroMapTest : GameTest
{
    /// <summary>
    /// Looks up the coin panel by its clone name under the given scene's UIRoot, so a null result
    /// means the panel is not open in that scene.
    /// </summary>
    static bool CoinPanelOpen<T>() where T : SceneBase { return One<T>().UIRoot.Find("buyCoinPanel(Clone)") != null; }

    static ParticleSystem Marker(int hero, string name)
    {
        // Hero numbers are 1-based and Find returns the CombineHero objects in hero order, so hero
        // 2 is index 1; name is "own" or "lock" and selects that marker's particle system.
        return Game.Find("CombineHero")[hero - 1].transform.Find(name + "(Clone)").GetComponent<ParticleSystem>();
    }

    [Fact]
    public void BuysTheSecondHeroOnceCoinsAreEnoughAndPlaysToTheMapWithIt()
    {
        Boot();
        // After signing day 1 the player holds 100 coins; the 300-pixel drag to the left (x 900 to
        // 600) moves the view from hero 1 to hero 2.
        string screen = Play("wait 6", "call DailyPanel.OnClickSign", "wait 2", "call ViewStart.OnClickStart", "wait 3",
            "mouse 900 500", "call ViewHero.BeginDrag", "mouse 600 500", "call ViewHero.EndDrag", "wait 0.5", "show");
        // Hero 2 costs 200, so with 100 coins the buy below must fail and open the coin panel
        // instead.
        Assert.Contains("btnBuy [ButtonSound]\n        price: \"200\"", screen);
        Play("call ViewHero.OnClickBuy", "wait 0.5");
        Assert.True(CoinPanelOpen<SceneHero>());
        Assert.False(UserData.GetInstance().HaveOwnHero(2));
        // A failed buy spends nothing: still the 100 coins from the day-1 sign-in.
        Assert.Equal(100, UserData.GetInstance().GetCoin());

        // 100 + 150 = 250 coins, enough for the 200 price, leaving 50 after the purchase.
        UserData.GetInstance().AddCoin(150);
        screen = Play("call BuyCoinPanel.OnClickClose", "wait 1", "call ViewHero.OnClickBuy", "wait 0.1", "show");
        Assert.Contains("btnPlay [ButtonSound]", screen);
        Assert.Contains("coin [CoinUpdater]: \"50\"", screen);
        Assert.True(UserData.GetInstance().HaveOwnHero(2));
        // Buying a hero also equips it, and the markers switch: hero 2 shows "own", while hero 3
        // is still locked.
        Assert.Equal(2, UserData.GetInstance().GetEquipHero());
        Assert.True(Marker(2, "own").isPlaying);
        Assert.False(Marker(2, "lock").isPlaying);
        Assert.True(Marker(3, "lock").isPlaying);

        screen = Play("call ViewHero.OnClickPlay", "wait 3", "show");
        Assert.StartsWith("scene: map", screen);
        // Playing keeps the bought hero equipped on the map.
        Assert.Equal(2, UserData.GetInstance().GetEquipHero());
    }

    [Fact]
    public void ArrowsStopAtTheEndsShortSwipesDoNothingAndBackGoesHome()
    {
        Boot();
        string screen = Play("wait 6", "call ViewStart.OnClickStart", "wait 3", "show");
        // On the first hero the left arrow is off and the right one is on.
        Assert.Contains("btnPlay [ButtonSound]\n      left [ButtonSound] (off)\n      right [ButtonSound]\n", screen);
        Assert.True(Marker(1, "own").isPlaying);
        // emitted counts particles, so hero 2's "own" marker has sent none and its "lock" marker
        // exactly one.
        Assert.Equal(0, Marker(2, "own").emitted);
        Assert.Equal(1, Marker(2, "lock").emitted);

        // A 10-pixel drag is too short to change hero, so the left arrow stays off.
        screen = Play("mouse 600 500", "call ViewHero.BeginDrag", "mouse 610 500", "call ViewHero.EndDrag", "show");
        Assert.Contains("left [ButtonSound] (off)", screen);
        // Nine scrolls from hero 1 reach the tenth hero; the tenth call, after the wait, must
        // leave it there with the right arrow off.
        for (int i = 0; i < 9; i++) Play("call ViewHero.ScrollToNext");
        screen = Play("wait 0.5", "call ViewHero.ScrollToNext", "show");
        Assert.Contains("price: \"1500\"\n      left [ButtonSound]\n      right [ButtonSound] (off)", screen);
        // Find index 9 is the tenth hero, which the test expects at this position once the view
        // stops.
        Assert.Equal(new Vector3(0, 0.41f, -6f), Game.Find("CombineHero")[9].transform.position);

        // A 300-pixel drag to the right goes back one hero, to the ninth, priced 1200.
        screen = Play("mouse 300 500", "call ViewHero.BeginDrag", "mouse 600 500", "call ViewHero.EndDrag", "show");
        Assert.Contains("price: \"1200\"", screen);
        // The back key on the hero screen returns to the start scene.
        Assert.StartsWith("scene: start", Play("key Escape", "wait 3", "show"));
    }

    [Fact]
    public void MapLocksLevelsAndATapOnAnUnlockedOneStartsItsBattle()
    {
        Boot();
        string screen = Play("wait 6", "call ViewStart.OnClickStart", "wait 3", "call ViewHero.OnClickPlay", "wait 3", "show");
        // Only level 1 is open on a fresh profile: level 2 shows the LOCK text, and level 13 is
        // not part of the shown page.
        Assert.Contains("level1 [LevelBlock, ButtonSound]\n          SelectLevelTxt: \"1\"\n        level2 [LevelBlock, ButtonSound]\n          SelectLock: \"LOCK\"", screen);
        Assert.DoesNotContain("level13", screen);

        // Block index 1 is the locked level 2, so tapping it must leave the game on the map.
        Assert.StartsWith("scene: map", Play("call LevelBlock[1].OnClickLevel", "wait 1", "show"));
        Play("call LevelBlock[0].OnClickLevel");
        Assert.Equal(1, GameConfig.LevelId);
        // Tapping block 0 sets level 1 and loads its config asset before the scene change.
        Assert.Same(Resources.Load("levels/level_1"), GameConfig.GetInstance().config);
        Assert.StartsWith("scene: game", Play("wait 3", "show"));
    }

    [Fact]
    public void MapOpensOnTheLatestLevelsPageShowsMedalsAndPlayStartsTheLatestLevel()
    {
        Boot();
        Play("wait 6");
        // Levels 1 to 24 are opened, so level 24 is the latest.
        for (int id = 2; id <= 24; id++) UserData.GetInstance().UnlockLevel(id);
        // The third argument picks the medal: 1, 2 and 3 appear as SelectTongImg, SelectSilverImg
        // and SelectGoldImg on blocks 12 to 14, which are levels 13 to 15.
        UserData.GetInstance().ChangeLevelInfo(13, 50, 1);
        UserData.GetInstance().ChangeLevelInfo(14, 50, 2);
        UserData.GetInstance().ChangeLevelInfo(15, 50, 3);
        string screen = Play("call ViewStart.OnClickStart", "wait 3", "call ViewHero.OnClickPlay", "wait 3", "show");
        // With 12 levels to a page, level 24 falls on page 1 (levels 13 to 24), so the map opens
        // there.
        Assert.Equal(1, One<PageView>().CurPage);
        Assert.Contains("level24", screen);
        Assert.DoesNotContain("level25", screen);
        LevelBlock[] blocks = Game.Find("LevelBlock").Cast<LevelBlock>().ToArray();
        // Find returns every LevelBlock, GameShare.LevelMax of them, including the ones on other
        // pages.
        Assert.Equal(GameShare.LevelMax, blocks.Length);
        // Level 12 has no recorded result, so its medal image is off.
        Assert.False(blocks[11].SelectMedalImg.activeSelf);
        Assert.True(blocks[12].SelectTongImg.activeInHierarchy && !blocks[12].SelectSilverImg.activeSelf);
        Assert.True(blocks[13].SelectSilverImg.activeInHierarchy && !blocks[13].SelectGoldImg.activeSelf);
        Assert.True(blocks[14].SelectGoldImg.activeInHierarchy && !blocks[14].SelectTongImg.activeSelf);

        UserData.GetInstance().UnlockLevel(25);
        Play("call ViewMap.Init", "wait 1");
        // Opening level 25 and re-running Init moves the map to page 2, the first page that holds
        // it.
        Assert.Equal(2, One<PageView>().CurPage);
        // Page 2 puts the content at x -3840, twice -1920.
        Assert.Equal(-3840f, One<PageView>().content.anchoredPosition.x);

        // Play on the map starts the latest open level, 25, and loads both its config asset and
        // its data.
        Play("call ViewMap.OnClickPlay");
        Assert.Equal(25, GameConfig.LevelId);
        Assert.Same(Resources.Load("levels/level_25"), GameConfig.GetInstance().config);
        Assert.Equal(25, GameConfig.GetInstance().data.id);
        Assert.StartsWith("scene: game", Play("wait 3", "show"));
    }
}
