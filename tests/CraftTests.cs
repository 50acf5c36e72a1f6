/*
 * Exercises the town's sale, crafting, upgrade and prize-wheel windows, together with the craft
 * bar and the guide count. The constructor sets up what the windows use: a CharacterPanel, a
 * status canvas, the guide window and the ItemMakeBar. Each test then either opens a single window
 * through Open, which builds it with CraftScene.Window, or builds the whole town through Town.
 * Time passes through Scene.Run in steps the tests rely on: 0.1 s after opening a window, 0.6 s
 * for a caution or notice to close, and 1.1 s for the craft bar to finish. Results are read
 * straight from the PlayerData fields and the windows' texts.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The town's sale, crafting, upgrade and prize-wheel windows, with the craft bar and the guide.</summary>
public class CraftTests
{
    readonly PlayerData p = World.Boot();
    readonly GuideWindowProcess guide;
    readonly ItemBar bar;

    public CraftTests()
    {
        // The CharacterPanel is created first. The loadout test later reaches it through
        // CharacterPanel.Instance.
        new GameObject("CharacterPanel").AddComponent<CharacterPanel>();
        p.playerLevel = 1;
        Scene.Add<PlayerStatusUIView>("Canvas", tag: "Canvas");
        guide = Scene.Add<GuideWindowProcess>("GuideWindow");
        bar = Scene.Add<ItemBar>("ItemMakeBar");
        // The added objects get a first run of 0.1 s before any test acts.
        Scene.Run(0.1f);
    }

    /// <summary>The window as the town holds it, opened as its NPC's button opens it.</summary>
    T Open<T>(int arrays = 42) where T : MonoBehaviour
    {
        // Every window shares the guide set up in the constructor. arrays is passed through, with
        // 42 by default and 12 for the wheel.
        T w = CraftScene.Window<T>(new GameObject(typeof(T).Name), guide, arrays);
        w.gameObject.SetActive(true);
        Scene.Run(0.1f);
        return w;
    }

    /// <summary>The town as the start builds it, with these windows, after its robot has appeared.</summary>
    ButtonManager Town()
    {
        // The start flag is set and saved before TownScene.Build, so the town is built from it.
        p.firstStart = 1;
        DataManager.Save();
        ButtonManager town = TownScene.Build();
        CraftScene.Build();
        // Two seconds let the robot appear, as in the battle lobby.
        Scene.Run(2f);
        return town;
    }

    [Fact]
    public void InTheTownACraftKeepsTheWindowsFromClosingUntilTheBarFinishes()
    {
        p.playerGold = 100;
        p.stuffMonsterOil = 1;
        ButtonManager town = Town();

        town.MakeItemButtonEvent();
        Scene.Run(0.1f);
        town.makeItemWindow.GetComponent<MakeItem>().OilMakeButton();
        // Pressed while the bar runs, X leaves the crafting window open.
        town.XButtonEvent();
        Assert.True(town.makeItemWindow.activeSelf);
        Scene.Run(1.1f);
        town.XButtonEvent();

        Assert.False(town.makeItemWindow.activeSelf || town.itemMakeBar.activeSelf);
        // Gold goes from 100 to 85, which is the 15 that an oil craft costs. The one monster oil
        // is used up.
        Assert.Equal((85, 0), (p.playerGold, p.stuffMonsterOil));
    }

    [Fact]
    public void SellingShowsTheCountsAndPricesAndPaysForOneItem()
    {
        p.playerLevel = 3;
        p.hillKit = 2;
        p.gemRubby = 1;
        SaleItem sale = Open<SaleItem>();

        // The level-3 hill kit price reads "160". linkItems[4], [7] and [12] show the hill kits,
        // rubies and gold held.
        Assert.Equal(("160", "2", "1", "0"), (sale.hillkitText.text, sale.linkItems[4].text, sale.linkItems[7].text, sale.linkItems[12].text));
        Assert.Equal(sale.MultiLanguage(199), sale.uiText[0].text);
        Assert.False(sale.barObject.activeSelf);

        sale.SaleHiiKitButton();
        sale.SaleRubbyButton();

        // One kit and one ruby raise gold from 0 to 260. With the kit at 160, the ruby brought
        // 100.
        Assert.Equal((1, 0, 260), (p.hillKit, p.gemRubby, p.playerGold));
        Assert.Equal(("1", "260"), (sale.linkItems[4].text, sale.linkItems[12].text));
    }

    [Fact]
    public void SellingWhatIsNotHeldShowsTheCautionForAMomentAndBlocksTheButtons()
    {
        SaleItem sale = Open<SaleItem>();
        p.normalKit = 1;

        sale.SaleRegendButton();
        // The caution from the first press blocks the second, which is why the normal kit is not
        // yet sold.
        sale.SaleNormalButton();

        Assert.True(sale.cautionWindow.activeSelf);
        Assert.Equal((1, 0), (p.normalKit, p.playerGold));
        // After 0.6 s the caution has closed and the same button sells for 100.
        Scene.Run(0.6f);
        Assert.False(sale.cautionWindow.activeSelf);
        sale.SaleNormalButton();
        Assert.Equal((0, 100), (p.normalKit, p.playerGold));

        sale.SaleNormalButton();
        // This covers a window closed while its caution is up. Once reopened, the sale goes
        // through again and gold reaches 200.
        sale.gameObject.SetActive(false);               // closed while the caution is up
        Scene.Run(0.6f);
        sale.gameObject.SetActive(true);
        p.normalKit = 1;
        sale.SaleNormalButton();
        Assert.Equal((0, 200), (p.normalKit, p.playerGold));
    }

    [Fact]
    public void CraftingSpendsGoldAndMaterialsForEachProductAndMarksTheGuideStep()
    {
        p.playerLevel = 2;
        p.playerGold = 1000;
        p.stuffMushroom = p.stuffBlue = p.stuffWhite = p.stuffGreen = p.stuffVine = 1;
        p.stuffpowerBox = p.stuffpowerBag = p.stuffCoal = p.stuffBrim = p.stuffMonsterOil = 1;
        p.guideQuestCount = 1;
        ButtonManager town = Town();
        town.MakeItemButtonEvent();
        Scene.Run(0.1f);
        MakeItem make = town.makeItemWindow.GetComponent<MakeItem>();
        // At level 2 the four prices read 200, 6, 6 and 16.
        Assert.Equal(("200", "6", "6", "16"), (make.goldTexts[0].text, make.goldTexts[1].text, make.goldTexts[2].text, make.goldTexts[3].text));

        make.HillKitMakeButton();
        Assert.True(town.iBar.isPlayBar);
        // Each craft waits 1.1 s for the bar. The last one, oil, needs no wait because nothing
        // follows it.
        Scene.Run(1.1f);
        Assert.False(town.iBar.isPlayBar);
        make.BomMakeButton();
        Scene.Run(1.1f);
        make.BulletMakeButton();
        Scene.Run(1.1f);
        make.OilMakeButton();

        Assert.Equal((1, 5, 5, 5), (p.hillKit, p.boom, p.bullet, p.oil));
        // Gold falls by the four listed prices: 1000 - 228 = 772.
        Assert.Equal(1000 - 200 - 6 - 6 - 16, p.playerGold);
        Assert.Equal(0, p.stuffMushroom + p.stuffBlue + p.stuffWhite + p.stuffGreen + p.stuffVine + p.stuffpowerBox + p.stuffpowerBag + p.stuffCoal + p.stuffBrim + p.stuffMonsterOil);
        // guideQuestCount 1 makes this craft count for the guide, so guideCount becomes 1 and the
        // guide button shows.
        Assert.Equal(1, p.guideCount);
        Assert.True(town.Gprocess.guideButton.activeSelf);
    }

    [Fact]
    public void GemsAndKitsAreMadeFromTheGradeBelow()
    {
        p.playerGold = 1000;
        p.gemTopas = 4;
        p.oreWood = p.oreStone = p.stuffBone = p.stuffHead = 1;
        p.oreCrystal = p.oreAmethyst = p.gemEmerald = p.stuffRope = p.stuffKettle = p.stuffBag = 1;
        p.guideQuestCount = 0;
        MakeGem gem = Open<MakeGem>();
        // With topasEx at 4, the 4 topazes make one ruby.
        gem.topasEx = 4;
        MakeKit kit = Open<MakeKit>();

        gem.RubbyMakeButton();
        // The ruby is counted at once. Because guideQuestCount is 0, it also marks the guide.
        Assert.Equal((0, 1, 1), (p.gemTopas, p.gemRubby, p.guideCount));
        Scene.Run(1.1f);
        kit.NormalKitMakeButton();
        Scene.Run(1.1f);
        kit.RareKitMakeButton();

        // The normal kit uses the ruby and the rare kit uses the normal kit, so only the rare kit
        // remains.
        Assert.Equal((0, 0, 1), (p.gemRubby, p.normalKit, p.rareKit));
        Assert.Equal(0, p.oreWood + p.oreStone + p.stuffBone + p.stuffHead + p.oreCrystal + p.oreAmethyst + p.gemEmerald + p.stuffRope + p.stuffKettle + p.stuffBag);
        // The ruby, the normal kit and the rare kit together cost 300 of the 1000 gold.
        Assert.Equal(700, p.playerGold);
    }

    [Fact]
    public void ACraftShortOfGoldOrMaterialsShowsTheCautionAndSpendsNothing()
    {
        p.playerGold = 100;
        p.stuffpowerBox = p.gemTopas = 4;
        p.oreCrystal = p.oreAmethyst = p.gemEmerald = p.stuffRope = p.stuffKettle = p.normalKit = 1;
        MakeItem make = Open<MakeItem>();
        MakeKit kit = Open<MakeKit>();
        MakeGem gem = Open<MakeGem>();
        gem.topasEx = 4;
        // A ruby price of 150 is more than the 100 gold held.
        gem.rubbyGold = 150;

        make.BomMakeButton();     // no powder bag
        kit.RareKitMakeButton();  // no bag
        gem.RubbyMakeButton();    // 150 gold

        Assert.True(make.cautionWindow.activeSelf && kit.cautionWindow.activeSelf && gem.cautionWindow.activeSelf);
        // None of the three refused crafts spends anything, and the bar never starts.
        Assert.Equal((100, 4, 4, 1, 1), (p.playerGold, p.stuffpowerBox, p.gemTopas, p.normalKit, p.oreCrystal));
        Assert.False(bar.isPlayBar);
        MonoBehaviour[] windows = { make, kit, gem };
        // The windows are closed with their cautions up, then reopened. The caution must show
        // again on the next refusal and close after 0.6 s.
        foreach (MonoBehaviour w in windows) w.gameObject.SetActive(false);   // closed while the caution is up
        Scene.Run(0.6f);
        foreach (MonoBehaviour w in windows) w.gameObject.SetActive(true);
        make.BomMakeButton();
        kit.RareKitMakeButton();
        gem.RubbyMakeButton();
        Assert.True(make.cautionWindow.activeSelf && kit.cautionWindow.activeSelf && gem.cautionWindow.activeSelf);
        Scene.Run(0.6f);
        Assert.False(make.cautionWindow.activeSelf);
    }

    [Fact]
    public void TheBarHoldsTheNextCraftUntilItFinishes()
    {
        p.playerGold = 100;
        p.stuffMonsterOil = 25;
        MakeItem make = Open<MakeItem>();

        make.OilMakeButton();
        // The second press comes while the bar is running, so only one oil is made: 25 monster oil
        // becomes 24.
        make.OilMakeButton();
        Assert.Equal((5, 24), (p.oil, p.stuffMonsterOil));
        Scene.Run(0.5f);
        // At 0.5 s the bar still runs, so this sale is ignored too.
        make.MonsterOilSaleButton();
        Assert.Equal(24, p.stuffMonsterOil);
        Scene.Run(0.6f);
        make.MonsterOilSaleButton();

        // After the bar ends, ten are sold: 24 leaves 14, and gold is 100 - 15 + 100 = 185.
        Assert.Equal((14, 100 - 15 + 100), (p.stuffMonsterOil, p.playerGold));
    }

    [Fact]
    public void MonsterOilSellsOnlyInLotsOfTen()
    {
        p.stuffMonsterOil = 9;
        MakeItem make = Open<MakeItem>();

        make.MonsterOilSaleButton();
        Assert.Equal((9, 0), (p.stuffMonsterOil, p.playerGold));
        // Fewer than ten sells nothing and neither starts the bar nor shows a caution.
        Assert.False(bar.isPlayBar || make.cautionWindow.activeSelf);

        p.stuffMonsterOil = 10;
        make.MonsterOilSaleButton();
        Assert.Equal((0, 100), (p.stuffMonsterOil, p.playerGold));
    }

    [Fact]
    public void ClosingTheCraftingWindowFillsTheLoadoutToTheNewLimits()
    {
        // The panel's option bonuses are zeroed so that only the totals set below decide the
        // limits.
        CharacterPanel.Instance.optionStamina = CharacterPanel.Instance.optionMaxboom = CharacterPanel.Instance.optionMaxbullet = 0;
        p.totalStamina = 50;
        p.totalMaxBoom = p.totalMaxBullet = 10;
        p.currentStamina = 40;
        p.currentBoomEx = 8;
        p.currentBulletEx = 12;
        MakeItem make = Open<MakeItem>();
        p.oil = 5;
        p.boom = 5;
        p.hillKit = 3;

        // Deactivating the window is what tops up the loadout.
        make.gameObject.SetActive(false);

        // Stamina reads 45 from the 40 set above, and all 5 oil are used.
        Assert.Equal((50, 45f, 0), (p.currentMaxStamina, p.currentStamina, p.oil));
        // The bombs carried go from 8 to the limit of 10, taking 2 of the 5 held and leaving 3.
        Assert.Equal((10, 10, 3), (p.currentLimitBoomEx, p.currentBoomEx, p.boom));
        // The 12 bullets carried are brought down to the limit of 10.
        Assert.Equal((10, 10), (p.currentLimitBulletEx, p.currentBulletEx));
        // One of the 3 hill kits moves into the loadout, which now carries 2.
        Assert.Equal((2, 1), (p.currentHillKitEx, p.hillKit));
        make.gameObject.SetActive(true);
        // At level 1 the first price reads "100", against the "200" shown at level 2 in the
        // crafting test.
        Assert.Equal("100", make.goldTexts[0].text);
    }

    [Fact]
    public void AnUpgradeSpendsAKitRaisesTheStatAndShowsTheStarsAfterASecond()
    {
        p.playerLevel = 5;
        p.normalKit = 2;
        p.guideQuestCount = 4;
        StateUp up = Open<StateUp>();

        up.AttackUpButton();
        Assert.Equal((1, 1), (p.normalKit, p.attackLevel));
        // upAttack rises by exactly the star count ranNum. guideQuestCount 4 makes this upgrade
        // mark the guide.
        Assert.Equal(up.ranNum, p.upAttack);            // one to three stars add as much attack
        Assert.Equal(1, p.guideCount);
        Assert.False(up.statusResultWindow.activeSelf);
        // The result window opens only after 1.1 s, showing "+ n" and one active star per point
        // among the first three.
        Scene.Run(1.1f);
        Assert.True(up.statusResultWindow.activeSelf);
        Assert.Equal("+ " + up.ranNum, up.statusNum.text);
        Assert.Equal(up.ranNum, up.starImages.Take(3).Count(s => s.activeSelf));

        up.AttackUpButton();
        // A press while the result window is open changes nothing. After ResultWindowClose, the
        // next press spends the second kit.
        Assert.Equal(1, p.attackLevel);
        up.ResultWindowClose();
        up.AttackUpButton();
        Assert.Equal((0, 2), (p.normalKit, p.attackLevel));
    }

    [Fact]
    public void EachTierOfLevelsTakesItsOwnKit()
    {
        p.playerLevel = 40;
        StateUp up = Open<StateUp>();
        // Each tier pairs a stat level with the kit it needs and a way to give one such kit. The
        // tiers are level 10 with normal, 11 with rare, 21 with epic and 31 with regend.
        var tiers = new (int level, Func<int> kits, Action give)[]
        {
            (10, () => p.normalKit, () => p.normalKit = 1),
            (11, () => p.rareKit, () => p.rareKit = 1),
            (21, () => p.epicKit, () => p.epicKit = 1),
            (31, () => p.regendKit, () => p.regendKit = 1),
        };
        foreach (var t in tiers)
        {
            p.normalKit = p.rareKit = p.epicKit = p.regendKit = 0;
            p.defenceLevel = t.level;
            if (t.level > 10) p.normalKit = 1;          // a kit of another tier does not do
            up.DefenceUpButton();
            Assert.Equal(t.level, p.defenceLevel);
            Assert.True(up.cautionWindow.activeSelf);
            // Waiting 0.6 s closes the caution before the right kit is tried.
            Scene.Run(0.6f);

            t.give();
            up.DefenceUpButton();
            Assert.Equal((t.level + 1, 0), (p.defenceLevel, t.kits()));
            // The result window is let to open and then closed, so the next tier's press is not
            // held back.
            Scene.Run(1.1f);
            up.ResultWindowClose();
        }
    }

    [Fact]
    public void AStatAtThePlayersLevelOrAtTheLimitShowsTheFullLevelWindow()
    {
        p.playerLevel = 3;
        p.healthLevel = 3;
        p.normalKit = 5;
        StateUp up = Open<StateUp>();

        up.HealthUpButton();
        Assert.True(up.fulllevelWindow.activeSelf);
        // At the player's level the notice shows text 545, and nothing is spent: the level stays 3
        // and the kits stay 5.
        Assert.Equal((up.MultiLanguage(545), 3, 5), (up.fulllevelwindowText.text, p.healthLevel, p.normalKit));
        Scene.Run(0.6f);
        Assert.False(up.fulllevelWindow.activeSelf);

        p.playerLevel = p.healthLevel = 45;
        up.HealthUpButton();
        // At level 45 the notice shows text 546 instead.
        Assert.Equal((up.MultiLanguage(546), 45), (up.fulllevelwindowText.text, p.healthLevel));
        up.gameObject.SetActive(false);                 // closed while the notice is up
        Scene.Run(0.6f);
        up.gameObject.SetActive(true);

        p.staminaLevel = 45;                            // stamina knows no level limit
        up.StaminaUpButton();
        // Stamina goes from 45 to 46 and uses one kit, the first spent of the five.
        Assert.Equal((46, 4), (p.staminaLevel, p.normalKit));
    }

    [Fact]
    public void TheWheelTakesFivePointsThenRollsTheItemAndTheCountAndPaysThePrize()
    {
        // Names of PlayerData fields in the wheel's order. selectItemNumber indexes this array,
        // and reflection reads the named field, which must be a public int field for the cast
        // below to work.
        string[] prizes = { "playerGold", "playerChip", "oil", "boom", "bullet", "gemTopas", "stuffMonsterOil", "normalKit", "gemRubby", "gemEmerald", "gemSapair", "regendKit" };
        p.playerPoint = 7;
        p.guideQuestCount = 3;
        RulletManager wheel = Open<RulletManager>(12);

        wheel.RulletButton();
        // The first press takes five points, from 7 to 2, and shows the count "X2".
        Assert.Equal((2, "X2"), (p.playerPoint, wheel.uiText[0].text));
        Scene.Run(0.2f);
        wheel.RulletButton();
        Scene.Run(0.2f);
        var field = typeof(PlayerData).GetField(prizes[wheel.selectItemNumber]);
        int before = (int)field.GetValue(p);
        wheel.RulletButton();

        Assert.True(wheel.selectCount > 0);
        // The third press pays selectCount into the field that the roll chose.
        Assert.Equal(before + wheel.selectCount, (int)field.GetValue(p));
        Assert.Equal(wheel.selectCount.ToString(), wheel.uiText[1].text);
        Assert.Contains("  " + wheel.selectCount + "  ", wheel.uiText[2].text);
        Assert.Equal((0, 1), (wheel.stateNumber, p.guideCount));

        wheel.RulletButton();
        // With 2 points, short of five, a press shows text 422 and takes nothing.
        Assert.Equal((0, 2, wheel.MultiLanguage(422)), (wheel.stateNumber, p.playerPoint, wheel.uiText[2].text));
    }
}
