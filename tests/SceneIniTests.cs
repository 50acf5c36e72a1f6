using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>TeleportBase.SceneIniProcess: the limits and refills as a field's base starts, with the equipment's bonuses.</summary>
public class SceneIniTests
{
    readonly PlayerData p = World.Boot();

    /// <summary>
    /// Leaves the town carrying that loadout, with an engine of that bonus on stamina, health, bombs
    /// and bullets equipped, and enters the forest, whose base refills from stock.
    /// </summary>
    void EnterField(int bonus, float stamina = 0, int booms = 0, int bullets = 0, int kits = 0)
    {
        p.playerLevel = 1;
        (p.currentStamina, p.currentBoomEx, p.currentBulletEx, p.currentHillKitEx) = (stamina, booms, bullets, kits);
        ItemsScene.Build();
        Item engine = Scene.Add<Item>("engine");
        (engine.type, engine.healthUp, engine.staminaUp, engine.maxBoomUp, engine.maxBulletUp) = (ItemType.ENGINE, bonus, bonus, bonus, bonus);
        Inventory.Instance.allSlots.First(s => s.name == "Engine").AddItem(engine);
        Inventory.Instance.SaveInventory();
        DataManager.Save();
        World.Clear();
        FieldScene.Build(1);
        Scene.Run(0.1f);
    }

    [Fact]
    public void ABattleStartsWithTheEquipmentBonusesAndFillsUpFromStock()
    {
        (p.oil, p.boom, p.bullet, p.hillKit) = (100, 100, 100, 10);

        EnterField(10);

        // Level 1: health 105, stamina 51, 10 bombs and 10 bullets, each 10% more.
        Assert.Equal((115, 115), (p.currentMaxHealth, p.currentHealth));
        Assert.Equal((56, 56f, 44), (p.currentMaxStamina, p.currentStamina, p.oil));
        Assert.Equal((11, 11, 89), (p.currentLimitBoomEx, p.currentBoomEx, p.boom));
        Assert.Equal((11, 11, 89), (p.currentLimitBulletEx, p.currentBulletEx, p.bullet));
        Assert.Equal((2, 8), (p.currentHillKitEx, p.hillKit));
    }

    [Fact]
    public void WithNothingCarriedAndNothingInStockTheRobotStillGetsOneStamina()
    {
        EnterField(0);

        Assert.Equal((1f, 0, 0, 0), (p.currentStamina, p.currentBoomEx, p.currentBulletEx, p.currentHillKitEx));
    }

    [Fact]
    public void ARefillTakesNoMoreThanTheStockHoldsAndALoadoutOverItsLimitIsCutToIt()
    {
        (p.oil, p.boom, p.bullet, p.hillKit) = (3, 7, 4, 1);

        EnterField(0, stamina: 20, booms: 20, bullets: 1, kits: 5);

        Assert.Equal((23f, 0), (p.currentStamina, p.oil));
        Assert.Equal((10, 7), (p.currentBoomEx, p.boom));
        Assert.Equal((5, 0), (p.currentBulletEx, p.bullet));
        Assert.Equal((2, 1), (p.currentHillKitEx, p.hillKit));
    }
}
