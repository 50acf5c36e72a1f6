using UnityEngine;
using Xunit;

/// <summary>SceneManager.SceneIniProcess: the limits and refills at the start of a battle.</summary>
public class SceneIniTests
{
    static SceneManager Battle(PlayerData p, int option)
    {
        new GameObject("CharacterPanel").AddComponent<CharacterPanel>();
        CharacterPanel c = CharacterPanel.Instance;
        c.optionHealth = c.optionStamina = c.optionMaxboom = c.optionMaxbullet = option;
        p.totalHealth = 200;
        p.totalStamina = 50;
        p.totalMaxBoom = 10;
        p.totalMaxBullet = 10;
        return new GameObject("SceneManager").AddComponent<SceneManager>();
    }

    /// <summary>What the robot already carries: stamina, bombs, bullets and repair kits.</summary>
    static void Carry(PlayerData p, float stamina, int booms, int bullets, int kits)
    {
        (p.currentStamina, p.currentBoomEx, p.currentBulletEx, p.currentHillKitEx) = (stamina, booms, bullets, kits);
    }

    [Fact]
    public void ABattleStartsWithTheEquipmentBonusesAndFillsUpFromStock()
    {
        PlayerData p = World.Boot();
        SceneManager scene = Battle(p, 10);
        p.oil = p.boom = p.bullet = 100;
        p.hillKit = 10;

        scene.SceneIniProcess();

        Assert.Equal((220, 220), (p.currentMaxHealth, p.currentHealth));
        Assert.Equal((55, 55f, 45), (p.currentMaxStamina, p.currentStamina, p.oil));
        Assert.Equal((11, 11, 89), (p.currentLimitBoomEx, p.currentBoomEx, p.boom));
        Assert.Equal((11, 11, 89), (p.currentLimitBulletEx, p.currentBulletEx, p.bullet));
        Assert.Equal((3, 7), (p.currentHillKitEx, p.hillKit));
    }

    [Fact]
    public void WithNothingLoadedAndNothingInStockTheRobotStillGetsStaminaBombsAndBullets()
    {
        PlayerData p = World.Boot();
        SceneManager scene = Battle(p, 0);

        scene.SceneIniProcess();

        Assert.Equal((10f, 5, 5, 0), (p.currentStamina, p.currentBoomEx, p.currentBulletEx, p.currentHillKitEx));
    }

    [Fact]
    public void ARefillTakesNoMoreThanTheStockHolds()
    {
        PlayerData p = World.Boot();
        SceneManager scene = Battle(p, 0);
        Carry(p, 20, 1, 1, 0);
        (p.oil, p.boom, p.bullet, p.hillKit) = (3, 2, 4, 1);

        scene.SceneIniProcess();

        Assert.Equal((23f, 0), (p.currentStamina, p.oil));
        Assert.Equal((3, 0), (p.currentBoomEx, p.boom));
        Assert.Equal((5, 0), (p.currentBulletEx, p.bullet));
        Assert.Equal((1, 0), (p.currentHillKitEx, p.hillKit));
    }

    [Fact]
    public void ALoadoutOverItsLimitIsCutToIt()
    {
        PlayerData p = World.Boot();
        SceneManager scene = Battle(p, 0);
        Carry(p, 80, 20, 30, 5);
        p.boom = 7;

        scene.SceneIniProcess();

        Assert.Equal((50f, 10, 10, 3, 7), (p.currentStamina, p.currentBoomEx, p.currentBulletEx, p.currentHillKitEx, p.boom));
    }
}
