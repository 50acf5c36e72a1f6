/*
 * Drives the robot shop through CharacterSelectManager. Shop sets network reachability and system
 * language before building the scene, runs one frame and returns the single live manager. Saved
 * clears player data and loads it back, so an assert through it checks what was stored, not just
 * what is in memory. Store.SetPaidForTest decides whether purchases are reported as paid. Dispose
 * resets it, and the static network and language settings, for the next test.
 */
using System;
using System.Linq;
using Stores;
using UnityEngine;
using Xunit;

/// <summary>The robot shop (scene 42): CharacterSelectManager and IAPManager as ShopScene builds them.</summary>
public class ShopTests : IDisposable
{
    readonly PlayerData p = World.Boot();

    static CharacterSelectManager Shop(NetworkReachability network = NetworkReachability.ReachableViaLocalAreaNetwork,
        SystemLanguage language = SystemLanguage.English)
    {
        Application.internetReachability = network;
        Application.systemLanguage = language;
        ShopScene.Build();
        Host.Frame();
        // Single throws unless the built scene holds exactly one live CharacterSelectManager.
        return Scene.Live<CharacterSelectManager>().Single();
    }

    static void Saved(Func<PlayerData, object> value, object expected)
    {
        World.ClearPlayerData();
        DataManager.Load();
        Assert.Equal(expected, value(PlayerData.Instance));
    }

    public void Dispose()
    {
        Store.SetPaidForTest(false);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.systemLanguage = SystemLanguage.English;
    }

    [Fact]
    public void BrowsingShowsOneRobotWithItsNamePriceOrPurchasedLabelAndNothingWhileTheShopIsOpen()
    {
        CharacterSelectManager shop = Shop();
        // The shop opens on robot 0, which is not for sale, so its price line shows the same text
        // as an owned robot and the point image stays hidden.
        Assert.Equal(("en 52", "en 48", false), (shop.robotNameText.text, shop.robotpriceText.text, shop.pointImage.activeSelf));

        // Selecting a robot shows only that robot's model; robots[1] is the speed robot.
        shop.SpeedButton();
        Assert.Equal(new[] { false, true, false, false }, shop.robots.Select(r => r.activeSelf));
        Assert.Equal(("en 56", "en 49", true), (shop.robotNameText.text, shop.robotpriceText.text, shop.pointImage.activeSelf));

        // Marking the heavy robot as bought before selecting it swaps its price for the owned
        // text.
        p.buyHeavyRobot = 1;
        shop.HeavyButton();
        Assert.Equal(("en 59", "en 48", false), (shop.robotNameText.text, shop.robotpriceText.text, shop.pointImage.activeSelf));

        // While the shop panel is open, robot buttons are ignored: the heavy robot stays shown and
        // the bomber does not appear.
        shop.ShopButton();
        shop.BomberButton();
        Assert.Equal((true, false), (shop.robots[2].activeSelf, shop.robots[3].activeSelf));
    }

    [Fact]
    public void TheLabelsFollowTheNetworkStateAndTheDeviceLanguage()
    {
        CharacterSelectManager shop = Shop(NetworkReachability.NotReachable, SystemLanguage.Korean);

        // Built offline on a Korean system, both network labels and the robot name take Korean
        // texts.
        Assert.Equal(("ko 548", "ko 548", "ko 52"), (shop.uiText[2].text, shop.uiText[22].text, shop.robotNameText.text));
    }

    [Fact]
    public void EnoughPointsBuyARobotOnceAndTheFirstRobotIsNotForSale()
    {
        CharacterSelectManager shop = Shop();
        p.playerPoint = 2000;
        // Buying robot 0 does nothing, so no points are spent.
        shop.RobotSaleButton();
        Assert.Equal(2000, p.playerPoint);

        shop.SpeedButton();
        shop.RobotSaleButton();
        // The second press finds the robot owned and charges nothing more: 2000 - 1500 = 500
        // points left, and the price line turns to the owned text.
        shop.RobotSaleButton();

        Assert.Equal((500, 1, "en 48"), (p.playerPoint, p.buySpeedRobot, shop.robotpriceText.text));
        Saved(d => (d.playerPoint, d.buySpeedRobot), (500, 1));
    }

    [Theory]
    [InlineData(SystemLanguage.English, true)]
    [InlineData(SystemLanguage.ChineseSimplified, false)]
    public void TooFewPointsOpenTheCautionWindowExceptOnChineseSystems(SystemLanguage language, bool opens)
    {
        CharacterSelectManager shop = Shop(language: language);
        // 1999 points are too few for the heavy robot, so nothing is spent or granted.
        p.playerPoint = 1999;

        shop.HeavyButton();
        shop.RobotSaleButton();

        Assert.Equal((1999, 0), (p.playerPoint, p.buyHeavyRobot));
        // On Chinese systems neither the caution window nor the shop panel opens.
        Assert.Equal((opens, opens), (shop.cautionWindow.activeSelf, shop.isShopOpen));
    }

    [Fact]
    public void WithNoNetworkAPurchaseOpensTheNetworkCautionWindow()
    {
        CharacterSelectManager shop = Shop();
        // Reachability is cut after the shop is built, so the check runs at purchase time, and
        // even a paid answer grants no points.
        Application.internetReachability = NetworkReachability.NotReachable;
        Store.SetPaidForTest(true);

        shop.Buy1500();

        Assert.True(shop.cautionNetworkWindow.activeSelf);
        Assert.Equal(0, p.playerPoint);
    }

    [Fact]
    public void TheStoreAnswersUnpaidSoNothingIsGranted()
    {
        CharacterSelectManager shop = Shop();

        // With the paid flag left false, the store's answer grants nothing, and since the network
        // is up no network caution appears.
        shop.Buy1500();

        Assert.Equal(0, p.playerPoint);
        Assert.False(shop.cautionNetworkWindow.activeSelf);
    }

    [Theory]
    [InlineData("Buy1500", 1500, 0, 0)]
    [InlineData("Buy6000", 6000, 0, 0)]
    [InlineData("Buy10000", 10000, 0, 0)]
    [InlineData("BuyUpgradeKit", 0, 150, 0)]
    [InlineData("BuyStamina", 0, 0, 5000)]
    public void APaidPurchaseGrantsWhatItsNameSaysSavesItAndTheCountsFollow(string button, int points, int kits, int oil)
    {
        CharacterSelectManager shop = Shop();
        Store.SetPaidForTest(true);

        // The buttons are clicked by name: the shop panel first, then the product button named in
        // the test data.
        Scene.Click("ShopButton");
        Scene.Click(button);
        Host.Frame();

        // The first three item counters show points, kits and oil as "X n" after the grant.
        Assert.Equal(new[] { "X " + points, "X " + kits, "X " + oil }, shop.linkItemText.Take(3).Select(t => t.text));
        Saved(d => (d.playerPoint, d.normalKit, d.oil), (points, kits, oil));
    }

    [Fact]
    public void GotoVillageSavesAndLoadsTheTownButNotWhileTheShopIsOpen()
    {
        CharacterSelectManager shop = Shop();
        p.playerPoint = 300;
        shop.ShopButton();
        // GotoVillage is ignored while the shop panel is open, so after a frame the manager is
        // still alive.
        shop.GotoVillage();
        Host.Frame();
        Assert.True(shop != null);

        shop.ShopCloseButton();
        shop.GotoVillage();
        Host.Frame();

        // With the panel closed, GotoVillage saves, loads the town scene with build index 44 and
        // destroys the shop.
        Assert.Equal(44, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.True(shop == null);
        Saved(d => d.playerPoint, 300);
    }
}
