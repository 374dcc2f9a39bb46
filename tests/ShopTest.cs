// The shop's pages, buying with coins, equipping, the coin panel when short, and back.
using Xunit;

public class ShopTest : GameTest
{
    /// <summary>
    /// Looks for the coin panel under the shop scene's UIRoot.
    /// </summary>
    static bool CoinPanelOpen() { return One<SceneShop>().UIRoot.Find("buyCoinPanel(Clone)") != null; }

    [Fact]
    public void BuysABowAndAnArrowIsShortForAHeroAndEquipsTheFirstBowAgain()
    {
        Boot();
        Play("wait 6");
        // 600 coins: bow 2 costs 300 (300 left), arrow 2 costs 200 (100 left), so hero 2 at 200 is
        // out of reach.
        UserData.GetInstance().AddCoin(600);
        // Buying a bow also equips it and plays the "equip" one-shot.
        string screen = Play("call ViewStart.OnClickShop", "wait 3", "call BowPanel.OnClickRight", "call BowPanel.OnEquipClick", "wait 0.1", "show");
        Assert.Contains("bowName: \"Hunter Bow\"", screen);
        Assert.Contains("EquipTxt: \"Equiped\"", screen);
        Assert.Contains("coin [CoinUpdater]: \"300\"", screen);
        Assert.True(UserData.GetInstance().HaveOwnBow(2));
        Assert.Equal("equip", EffectPlayer.GetAudioSource().lastOneShot.name);

        // ChildPanel[0], [1] and [2] select the bow, arrow and hero pages.
        screen = Play("call ChildPanel[1].OnValueChange true", "wait 0.1", "call ArrowPanel.OnClickRight", "call ArrowPanel.OnEquipClick", "wait 0.1", "show");
        Assert.Contains("bowName: \"Iron Arrow\"", screen);
        Assert.Contains("coin [CoinUpdater]: \"100\"", screen);
        Assert.Equal(2, UserData.GetInstance().GetEquipArrow());

        Play("call ChildPanel[2].OnValueChange true", "wait 0.1", "call HeroPanel.OnClickRight", "call HeroPanel.OnEquipClick", "wait 0.5");
        // The short hero buy opens the coin panel, spends nothing and gives no hero.
        Assert.True(CoinPanelOpen());
        Assert.False(UserData.GetInstance().HaveOwnHero(2));
        Assert.Equal(100, UserData.GetInstance().GetCoin());

        // Bow 1 is owned but not equipped, so it shows Equip; equipping it keeps arrow 2.
        screen = Play("call ChildPanel[0].OnValueChange true", "wait 0.1", "call BowPanel.OnClickLeft", "show");
        Assert.Contains("EquipTxt: \"Equip\"", screen);
        screen = Play("call BowPanel.OnEquipClick", "wait 0.1", "show");
        Assert.Contains("EquipTxt: \"Equiped\"", screen);
        Assert.Equal(1, UserData.GetInstance().GetEquipBow());
        Assert.Equal(2, UserData.GetInstance().GetEquipArrow());

        Assert.StartsWith("scene: start", Play("call shopPanel.OnClickBack", "wait 3", "show"));
        // In battle the equipped arrow 2 is used, both as the spawned arrow and as the one in the
        // hero's hand.
        screen = Play("call ViewStart.OnClickStart", "wait 3", "call ViewHero.OnClickPlay", "wait 3", "call LevelBlock.OnClickLevel", "wait 3",
            "call StageInfo.OnClickOK", "wait 6", "call PowerButton.OnPointerDown", "wait 0.1", "show");
        Assert.Contains("arrow_2(Clone) [Arrow]", screen);
        Assert.Contains("jian2(Clone)", One<CombineHero>().GetHandArowTransform().name);
    }

    [Fact]
    public void PagesWrapAroundAndShowPriceEquipOrEquipedWithTheirMark()
    {
        Boot();
        Play("wait 6");
        UserData.GetInstance().UnlockBow(3);
        // Left from the first bow wraps to the fourth, the Longbow at 900, and marks page toggle
        // 3.
        string screen = Play("call ViewStart.OnClickShop", "wait 3", "call BowPanel.OnClickLeft", "show");
        Assert.Contains("bowName: \"Longbow\"", screen);
        Assert.Contains("Price: \"900\"", screen);
        Assert.Equal(new[] { false, false, false, true }, One<BowPanel>().tgroup.toggles.ConvertAll(t => t.isOn).ToArray());
        screen = Play("call BowPanel.OnClickLeft", "show");
        // Bow 3 was unlocked directly, so it shows Equip instead of a price.
        Assert.Contains("Equip [ButtonSound]\n          EquipTxt: \"Equip\"", screen);
        screen = Play("call BowPanel.OnClickRight", "call BowPanel.OnClickRight", "show");
        Assert.Contains("bowName: \"Wooden Bow\"", screen);
        // The equipped Wooden Bow shows Equiped, with its button off.
        Assert.Contains("Equip [ButtonSound] (off)\n          EquipTxt: \"Equiped\"", screen);
        Assert.True(One<BowPanel>().tgroup.toggles[0].isOn);

        // Left from the first arrow wraps to the Golden Arrow, and only the arrow panel is shown.
        screen = Play("call ChildPanel[1].OnValueChange true", "wait 0.1", "call ArrowPanel.OnClickLeft", "show");
        Assert.Contains("bowName: \"Golden Arrow\"", screen);
        Assert.Contains("jian6(Clone)", screen);
        Assert.DoesNotContain("BowPanel", screen);
        UserData.GetInstance().AddCoin(200);
        // Two rights from the last arrow wrap to arrow 2; buying it spends all 200 coins.
        Play("call ArrowPanel.OnClickRight", "call ArrowPanel.OnClickRight", "call ArrowPanel.OnEquipClick", "wait 0.1");
        Assert.Equal(0, UserData.GetInstance().GetCoin());
        Assert.Equal(2, UserData.GetInstance().GetEquipArrow());

        screen = Play("call ChildPanel[2].OnValueChange true", "wait 0.1", "call HeroPanel.OnClickLeft", "show");
        Assert.Contains("bowName: \"Aurora\"", screen);
        // Left from the first hero wraps to hero 10, and browsing there opens no coin panel.
        Assert.Equal(10, One<CombineHero>().ShopIndex);
        Assert.False(CoinPanelOpen());
    }
}
