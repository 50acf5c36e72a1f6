// The robot shop (scene 42): CharacterSelectManager with its four robots and windows, and
// IAPManager. The word "offline" turns the network off for the clicks after it; GotoVillage
// prints the scene loaded.
using System;
using System.Linq;
using UnityEngine;

public static class ShopScene
{
    public static void Build()
    {
        var shop = Scene.Object("CharacterSelectManager").AddComponent<CharacterSelectManager>();
        shop.robots = new[] { "ProtoRobot", "SpeedRobot", "HeavyRobot", "BomberRobot" }.Select(n => Scene.Object(n, shop.gameObject)).ToArray();
        Scene.Fill(shop, 24);
        shop.cautionNetworkWindow.SetActive(false);
        Scene.Sit(shop, "ShopButton:shopButton ShopCloseButton:shopWindow Buy1500:shopWindow Buy6000:shopWindow Buy10000:shopWindow BuyUpgradeKit:shopWindow BuyStamina:shopWindow CautionCloseButton:cautionWindow ShopOpeninCautionButton:cautionWindow");
        // The robot buttons, the buy button and the way back sit on the shop's screen.
        foreach (string button in new[] { "ProtoButton", "SpeedButton", "HeavyButton", "BomberButton", "RobotSaleButton", "GotoVillage" })
            Scene.Sit(button, shop.gameObject);
        Scene.Add<IAPManager>("IAPManager");
        Scene.Words["offline"] = _ => Application.internetReachability = NetworkReachability.NotReachable;
        Scene.Words["GotoVillage"] = _ =>
        {
            Scene.Click("GotoVillage");
            Host.Frame();
            Console.WriteLine("  scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        };
    }
}
