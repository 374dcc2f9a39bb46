// The battle's shot (stage info, camera flight, draw, release, hit or landing, the tutorial) and its end (win, medal, coins, unlock, loss).
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test calls Boot, then drives the game with Play command scripts ("call Type.Method", "wait
/// seconds", "mouse x y", "show") and searches the text Play returns for what is on screen.
/// </summary>
public class BattleTest : GameTest
{
    /// <summary>
    /// Name of the sprite on the single ResTxt, which shows a shot's result: score_5 for a hit on
    /// the five-point target, score_0 for a landing.
    /// </summary>
    static string Sprite() { return One<ResTxt>().self.sprite.name; }

    [Fact]
    public void Level1ShotFliesWithDotsHitsTheFruitAndTheNextArrowIsNocked()
    {
        Boot();
        // Opening level block 0 shows the stage info, whose targets step by 5 points: 5 for
        // copper, 10 for silver, 15 for gold.
        string screen = Play(Seq(ToMap, new[] { "call LevelBlock[0].OnClickLevel", "wait 3", "show" }));
        Assert.Contains("level: \"STAGE 1\"\n      TargetScore: \"TARGET SCORE : 5\"\n      TongScore: \"5 SCORE\"\n      SilverScore: \"10 SCORE\"\n      GoldScore: \"15 SCORE\"", screen);
        // Six seconds after OK, the first tutorial step is shown and the aim marker rests at
        // (-22.5, 2.51, -8), the spot checked again once the next arrow is nocked.
        Assert.Contains("step1: \"PRESS AND DRAG\"", Play("call StageInfo.OnClickOK", "wait 6", "show"));
        Assert.Equal(new Vector3(-22.5f, 2.51f, -8f), One<LookArrow>().transform.position);

        // A 260-pixel drag to the left (1500 to 1240) reads as 44.9 % power and moves the tutorial
        // to step 2.
        screen = Play("mouse 1500 400", "call PowerButton.OnPointerDown", "mouse 1240 400", "call PowerButton.OnPointMove", "wait 0.5", "show");
        Assert.Contains("step2: \"RELEASE TO SHOOT\"", screen);
        Assert.Contains("power: \"44.9 %\"", screen);
        // Kept before the release because this object is destroyed after the hit, and the later
        // fruit == null check relies on that.
        Hitable fruit = One<Hitable>();
        // 0.4 s after release, one of three arrows is spent, no score has counted yet, the
        // tutorial text is gone, the hand arrow is hidden, and the trajectory dots lie between x
        // -27.2 and the fruit.
        screen = Play("call PowerButton.OnPointerUp", "wait 0.4", "show");
        Assert.Contains("ArrowTxt: \"2/3\"\n      BullTxt: \"0/5\"", screen);
        Assert.DoesNotContain("step", screen);
        Assert.False(One<CombineHero>().GetHandArowTransform().gameObject.activeSelf);
        Transform[] dots = One<BallDrawer>().transform.Cast<Transform>().Where(t => t.name == "ball(Clone)").ToArray();
        Assert.True(dots.Length >= 5);
        Assert.All(dots, d => Assert.InRange(d.position.x, -27.2f, fruit.transform.position.x));

        screen = Play("wait 0.5", "show");
        Assert.Contains("BullTxt: \"5/5\"", screen);
        // A 5-point hit fills a third of the progress bar, matching 5 of the 15 points needed for
        // gold.
        Assert.Equal(1 / 3f, One<ViewGame>().ScoreProgress.fillAmount, 3);
        Assert.Equal("score_5", Sprite());
        // The arrow sticks in the target by becoming its child.
        Assert.Same(fruit.transform, One<Arrow>().transform.parent);

        // After 2.5 s, the hit target is replaced, a new arrow is in hand, the aim marker is back,
        // and guide is stored as 0; the default of 1 proves the key was written.
        screen = Play("wait 2.5", "show");
        Assert.Contains("pause [ButtonSound]\n", screen);
        Assert.True(fruit == null && One<Hitable>() != null);
        Assert.True(One<CombineHero>().GetHandArowTransform().gameObject.activeSelf);
        Assert.Equal(new Vector3(-22.5f, 2.51f, -8f), One<LookArrow>().transform.position);
        Assert.Equal(0, PlayerPrefs.GetInt("guide", 1));
    }

    [Fact]
    public void Level1WonWithThreeHitsGivesGoldCoinsAndUnlocksLevel2()
    {
        Boot();
        // Three 5-point hits make 15, which earns gold (Metal 3), 30 coins and unlocks level 2.
        string screen = Play(Seq(ToMap, Level(0), Shot(260, 3.5f), Shot(260, 3.5f), Shot(260, 3.5f), new[] { "show" }));
        Assert.Contains("winPanel(Clone) [WinPanel]\n      Score: \"YOUR SCORE : 15\"\n      Coin: \"COINS+30\"\n      Gold: \"GOLD\"\n      Next", screen);
        Assert.Equal(30, UserData.GetInstance().GetCoin());
        Assert.Equal(3, UserData.GetInstance().GetLevelInfo(1).Metal);
        Assert.True(UserData.GetInstance().IsLevelUnlock(2));
        Assert.Contains("level: \"STAGE 2\"", Play("call WinPanel.OnClickNext", "wait 3", "show"));
    }

    [Fact]
    public void WeakShotsLandForNothingAndLoseLevel1()
    {
        Boot();
        // A 120-pixel drag is too weak to reach the target, so the arrow lands, uses an arrow and
        // scores nothing.
        string screen = Play(Seq(ToMap, Level(0), Shot(120, 2f), new[] { "show" }));
        Assert.Contains("ArrowTxt: \"2/3\"\n      BullTxt: \"0/5\"", screen);
        Assert.True(One<Arrow>().IsLanded);
        Assert.Equal("score_0", Sprite());

        // With all three arrows landed, the lose panel opens, and no coins or unlock are given.
        screen = Play(Seq(new[] { "wait 2.5" }, Shot(120, 4.5f), Shot(120, 4.5f), new[] { "show" }));
        Assert.Contains("\n    losePanel(Clone)\n", screen);
        Assert.Empty(Game.Find("WinPanel"));
        Assert.False(UserData.GetInstance().IsLevelUnlock(2));
        Assert.Equal(0, UserData.GetInstance().GetCoin());
    }

    [Fact]
    public void AReleaseInsideTheDeadRadiusNocksAgainWithoutUsingAnArrow()
    {
        Boot();
        // A 60-pixel drag stays inside the dead radius: the hero draws (Lakai is true), but the
        // release only relaxes him, returns the tutorial to step 1 and keeps all 3 arrows.
        Play(Seq(ToMap, Level(0), new[] { "mouse 1500 400", "call PowerButton.OnPointerDown", "mouse 1440 400", "call PowerButton.OnPointMove", "wait 0.5" }));
        Animator hero = One<HeroAct>().GetComponent<Animator>();
        Assert.True(hero.GetBool("Lakai"));
        string screen = Play("call PowerButton.OnPointerUp", "wait 0.1", "show");
        Assert.False(hero.GetBool("Lakai"));
        Assert.Contains("step1: \"PRESS AND DRAG\"", screen);
        Assert.Contains("pause [ButtonSound]\n      ArrowTxt: \"3/3\"", screen);
        Assert.Equal(3, GameConfig.GetInstance().ArrowNum);
        Assert.Contains("BullTxt: \"5/5\"", Play(Seq(Shot(260, 1f), new[] { "show" })));
    }

    [Fact]
    public void AReplayForALowerMedalKeepsTheBestOne()
    {
        Boot();
        Play(Seq(ToMap, Level(0), Shot(260, 3.5f), Shot(260, 3.5f), Shot(260, 3.5f)));
        // On the replay, one hit and two landings give 5 points, so copper and 15 coins are
        // earned, bringing the total to 30 + 15 = 45, while the stored medal stays gold.
        string screen = Play(Seq(new[] { "call WinPanel.OnClickRetry", "wait 1", "call StageInfo.OnClickOK", "wait 6" },
            Shot(260, 3.5f), Shot(120, 4.5f), Shot(120, 4.5f), new[] { "show" }));
        Assert.Contains("Coin: \"COINS+15\"\n      Copper: \"COPPER\"", screen);
        Assert.Equal(45, UserData.GetInstance().GetCoin());
        Assert.Equal(3, UserData.GetInstance().GetLevelInfo(1).Metal);
        screen = Play("call WinPanel.OnClickMenu", "wait 3", "show");
        Assert.Contains("level1 [LevelBlock, ButtonSound]\n          SelectLevelTxt: \"1\"\n          SelectGoldImg: \"GOLD\"", screen);
    }

    [Fact]
    public void EachDieTypeReactsToItsHit()
    {
        Boot();
        Play("wait 6");
        // Levels 2 to 4 are unlocked before the map is entered, so blocks 0 to 3 can all be
        // opened.
        for (int id = 2; id <= 4; id++) UserData.GetInstance().UnlockLevel(id);
        Play(ToMap.Skip(1).ToArray());
        // Block n holds a target whose DieType value is n, so the loop covers the four die types
        // in enum order.
        for (int block = 0; block < 4; block++)
        {
            Play(Level(block));
            Hitable h = One<Hitable>();
            Play(Shot(260, 1f));
            Assert.Equal(h.score, GameConfig.GetInstance().TotalBull);
            Assert.Equal("score_" + h.score, Sprite());
            Rigidbody body = h.GetComponent<Rigidbody>();
            switch (h.dieType)
            {
                case Hitable.DieType.StayDie:
                    Assert.Same(h.transform, One<Arrow>().transform.parent);
                    Assert.True(!body.isKinematic && body.velocity.magnitude > 1f);
                    break;
                case Hitable.DieType.BrokenDie:
                    Assert.Equal(3, h.childs.Count(p => !p.isKinematic && p.velocity.magnitude >= 1f));
                    break;
                case Hitable.DieType.MoveDie:
                    Assert.True(!body.isKinematic);
                    // A MoveDie target is knocked off at a speed of exactly 9.
                    Assert.Equal(9f, body.velocity.magnitude, 3);
                    break;
                case Hitable.DieType.AnimDie:
                    Assert.False(h.GetComponent<MeshRenderer>().enabled);
                    // An AnimDie target hides its mesh and emits one particle from its first
                    // child.
                    Assert.Equal(1, h.transform.GetChild(0).GetComponent<ParticleSystem>().emitted);
                    break;
            }
            Assert.Equal((Hitable.DieType)block, h.dieType);
            Play("wait 1.5");
            // After 1.5 s, only a StayDie target still exists; the others have been destroyed.
            Assert.Equal(h.dieType == Hitable.DieType.StayDie, h != null);
            Play("call ViewGame.OnClickBack", "wait 3");
        }
    }
}
