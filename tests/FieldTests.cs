/*
 * Builds a field in-process and checks the robot's acts, monsters, bosses, traps, resource nodes,
 * drops and death against the shared PlayerData p and the live components. Time advances only
 * through Host.Frame, Scene.Run and Until, so each act is followed by enough frames for its
 * effect. Field must run first: it saves the robot and level, builds the scene and moves the robot
 * to x 100. Put places prefabs relative to that spot, and Equip relies on the inventory and panel
 * the scene created. Clip events such as GetWeaponDamage are called directly, standing in for the
 * animation that would send them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// A field as FieldScene builds it: the robot's acts, a monster's life, bosses and the cannon
/// soldier, traps and resource nodes, drops, the robot's death and the way home. Each test moves
/// the robot to an empty spot of the field (x 100) and puts there what it needs.
/// </summary>
public class FieldTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test boots its own world and data.
    /// </summary>
    readonly PlayerData p = World.Boot();
    PlayerBase robot;

    /// <summary>
    /// The field entered with that robot and level (saved as the town leaves them), the robot at the
    /// empty spot; when <paramref name="equipped"/>, with a weapon and a cannon of attack 1.
    /// </summary>
    PlayerBase Field(int robotSelect = 0, int level = 1, bool equipped = false)
    {
        p.robotSelect = robotSelect;
        p.playerLevel = level;
        // Saving before the build makes the field load these values as if the town had saved them.
        DataManager.Save();
        FieldScene.Build(1);
        // A tenth of a second lets the scene start, so the tagged robot exists when it is looked
        // up.
        Scene.Run(0.1f);
        robot = GameObject.FindWithTag("Player").GetComponent<PlayerBase>();
        robot.transform.position = new Vector3(100, 0, 0);
        if (equipped) Equip(ItemType.SWORD, ItemType.CANNON);
        CharacterPanel.Instance.optionCritical = -100; // no critical, stun or slow unless a test asks
        CharacterPanel.Instance.currentSturn = -1;
        // One frame after the moves and panel settings makes the robot's components see them
        // before the test acts.
        Host.Frame();
        return robot;
    }

    /// <summary>Items of attack 1 put into those equipment slots as the inventory loads them, then the panel's sums.</summary>
    static void Equip(params ItemType[] types)
    {
        foreach (ItemType type in types)
        {
            // First throws if no slot accepts that type, which fails the test at this line.
            Slot slot = Inventory.Instance.allSlots.First(s => s.canContain == type);
            Item item = slot.gameObject.AddComponent<Item>();
            (item.type, item.minAttack, item.maxAttack) = (type, 1, 1);
            slot.AddItem(item);
        }
        // Recomputes the panel's totals, so p.totalAttack and the weapon checks include the new
        // items.
        CharacterPanel.Instance.CalcState();
    }

    /// <summary>A copy of the field's prefab at (100 + x, z) from the robot.</summary>
    static GameObject Put(string prefab, float x, float z)
    {
        // Only x is offset by 100, because the robot sits at (100, 0, 0); z is used as given.
        var go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Field/" + prefab), new Vector3(100 + x, 0, z), Quaternion.identity);
        // One frame so the new object's start-up code has run before the test uses it.
        Host.Frame();
        return go;
    }

    /// <summary>Runs frames until the condition holds (at most 30 s).</summary>
    static void Until(Func<bool> done)
    {
        // 600 frames of 0.05 s cap the wait at 30 s. It returns without failing, so the asserts
        // that follow report a condition that never held.
        for (int i = 0; i < 600 && !done(); i++) Host.Frame(0.05f);
    }

    static Text[] Texts(GameObject go) { return go.GetComponentsInChildren<Text>(); }

    // ---- the robot's acts ----

    [Fact]
    public void MeleeHitsTheMonstersInReachAndTheComboThrowsThemUp()
    {
        Field();
        // The monster 2 away is within melee reach and the one 8 away is not.
        EnemyAIProcess near = Put("Monster0", 0, 2).GetComponent<EnemyAIProcess>(), far = Put("Monster0", 0, 8).GetComponent<EnemyAIProcess>();
        // The damage is read before the attack, because the combo and knockback do not change it.
        int damage = p.totalAttack;

        robot.AttackButton();
        robot.GetWeaponDamage();

        Assert.True(robot._ani.IsPlaying("Attack01"));
        Assert.Equal(near.maxHealth - damage, near.health);
        Assert.Contains(Texts(near.gameObject), t => t.text == damage.ToString());
        Assert.Equal(far.maxHealth, far.health);

        // Two more presses during the attack advance the combo to its third hit.
        robot.AttackButton();
        robot.AttackButton();
        robot.GetWeaponDamage();

        Assert.Equal((2, true), (robot._comboCounter, robot._ani.IsPlaying("Attack03")));
        Assert.True(near.isUpper);
    }

    [Fact]
    public void OnePlayOfTheAttackClipHitsOnce()
    {
        Field();
        EnemyAIProcess monster = Put("Monster0", 0, 2).GetComponent<EnemyAIProcess>();

        // Playing the attack clip hits once; the GetWeaponDamage word that follows finds no new
        // play of the clip and leaves health alone.
        Scene.Act("attack");
        int health = monster.health;
        Scene.Act("GetWeaponDamage");

        Assert.True(health < monster.maxHealth);
        Assert.Equal(health, monster.health);
    }

    [Fact]
    public void ShootingSpendsABulletThatFliesIntoTheMonster()
    {
        Field(equipped: true);
        EnemyAIProcess monster = Put("Monster0", 0, 6).GetComponent<EnemyAIProcess>();
        // Three bullets, so spending one leaves 2.
        p.currentBulletEx = 3;

        robot.ShootButton();
        robot.ShootBullet();
        Scene.Run(0.5f);

        Assert.Equal((2, true), (p.currentBulletEx, robot._isShoot));
        // The cannon's attack 1 is added and the total is scaled by 1.5 and truncated: a
        // totalAttack of 9 costs (9 + 1) × 1.5 = 15.
        Assert.Equal(monster.maxHealth - (int)((p.totalAttack + 1) * 1.5f), monster.health);
        // The bullet is destroyed on hitting the monster.
        Assert.Empty(Scene.Live<BulletMove>());
    }

    [Fact]
    public void TheBombSpendsTwoBombsAndBlowsUpMonstersTrapsAndNodes()
    {
        Field(equipped: true);
        EnemyAIProcess monster = Put("Monster0", 0, 2).GetComponent<EnemyAIProcess>();
        StuffProcess ore = Put("Ore", 3, 1).GetComponent<StuffProcess>();
        TrapWallProcess wall = Put("WallTrap", -3, 1).GetComponent<TrapWallProcess>();
        // The bomb costs 2, so 3 leaves 1, and the second try with 1 spends nothing.
        p.currentBoomEx = 3;

        robot.BoomButton();
        robot.AttackBDamageProcess();
        Scene.Run(1f);

        Assert.Equal((1, true, false, false), (p.currentBoomEx, robot._isAttackB, robot._isZoomInOut, robot._isBigAttacking));
        // The monster, not yet turned to the robot, is knocked back into the bomb, whose blast hits it too.
        Assert.Equal(monster.maxHealth - 3 * (p.totalAttack + 1) - p.totalBoomAttack, monster.health);
        // The ore node starts at 40 health and takes only the bomb's damage.
        Assert.Equal(40 - p.totalBoomAttack, ore.health);
        Assert.Equal(wall.maxHealth - p.totalBoomAttack, wall.health);

        robot.BoomButton();
        robot.AttackBDamageProcess();

        Assert.Equal(1, p.currentBoomEx);
    }

    [Fact]
    public void TheSpinAndTheBigShotSpendTheirLoadoutOnEveryMonsterAround()
    {
        Field(equipped: true);
        // Melee attack with the equipped sword's extra 1, the unit used by the spin and special
        // below.
        int attack = p.totalAttack + 1;
        EnemyAIProcess monster = Put("Monster0", 0, 2).GetComponent<EnemyAIProcess>();
        p.currentBoomEx = p.currentBulletEx = 3;

        robot.SpinButton();
        // The spin spends one bomb and one bullet and hits twice.
        robot.AttackSpinDamageProcess();
        Assert.Equal((2, 2, true, true), (p.currentBoomEx, p.currentBulletEx, robot._isSpin, robot._isAttackSpin));
        Assert.Equal(monster.maxHealth - 2 * attack, monster.health);

        robot.SpecialButton();
        robot.AttackSDamageProcess();
        Assert.Equal((2, 0, true, false), (p.currentBoomEx, p.currentBulletEx, robot._isAttackS, robot._isAttackSpin));
        // The special spends the remaining bullets and hits for 2.5 × attack, truncated: with an
        // attack of 10 that is 25.
        Assert.Equal(monster.maxHealth - 2 * attack - (int)(attack * 2.5f), monster.health);
    }

    [Theory]
    [InlineData(1, typeof(RobotSpeedBullet), 3, 5, "EnemySightProcessAttackSpeedBigBoomb EnemySightProcessAttackSpeedOptionSpawn")]
    [InlineData(2, typeof(HeavyMisileProcess), 1, 0, "EnemySightProcessAttackHeavyBigBoomb")]
    public void EachRobotsSpecialFiresItsOwnWeapon(int robotSelect, Type weapon, int bombs, int bullets, string events)
    {
        // Robot 1 fires speed bullets and spends 3 bombs and 5 bullets; robot 2 fires a heavy
        // missile for 1 bomb.
        Field(robotSelect, equipped: true);
        p.currentBoomEx = p.currentBulletEx = 5;

        robot.SpecialButton();
        // The clip events are sent in order, as the special's animation would send them.
        foreach (string e in events.Split(' '))
            robot.SendMessage(e);

        Assert.Contains(Scene.Live<MonoBehaviour>(), b => b.GetType() == weapon);
        Assert.Equal((5 - bombs, 5 - bullets), (p.currentBoomEx, p.currentBulletEx));
        // Only robot 1's special leaves an option robot with a RobotOtionProcess.
        Assert.Equal(robotSelect == 1, robot.optionRobot != null && robot.optionRobot.GetComponent<RobotOtionProcess>() != null);
    }

    [Fact]
    public void TheJoystickMovesTheRobotAndTheDashNeedsAFullGauge()
    {
        Field();
        robot._moveDir = new Vector3(1, 0, 0);
        // One second of joystick input along x moves the robot about 10 to 12 units, and letting
        // go returns it to Idle.
        Scene.Run(1f);
        robot._moveDir = Vector3.zero;
        Host.Frame();

        Assert.InRange(robot.transform.position.x, 110, 112);
        Assert.True(robot._ani.IsPlaying("Idle"));

        robot.DashButton();
        Scene.Run(0.2f);
        float dashed = robot.transform.position.x, timer = robot._coolDownTimer;
        // A second press while dashing leaves the cooldown timer untouched.
        robot.DashButton();

        Assert.True(dashed > 113);
        Assert.True(robot._ani.IsPlaying("Dash"));
        Assert.Equal(timer, robot._coolDownTimer);
    }

    [Fact]
    public void TheShieldDrainsTheGaugeAndLetsATenthThrough()
    {
        Field();
        CharacterPanel.Instance.currentDefence = 10;
        int health = p.currentHealth = 1000;

        robot.SendMessage("PlayerDamage", 100);
        // With a defence of 10, an unshielded hit of 100 costs 97.
        Assert.Equal(health - 97, p.currentHealth);

        robot.DefenceButton();
        // With the shield raised, the same 100 costs only 10, a tenth, for 107 in all.
        robot.SendMessage("PlayerDamage", 100);
        Assert.Equal((health - 107, true), (p.currentHealth, robot._shieldRoot.activeSelf));

        // After about three seconds the shield turns off by itself.
        Scene.Run(3.1f);
        Assert.Equal((false, false), (robot._isOn, robot._shieldRoot.activeSelf));
    }

    [Fact]
    public void ACriticalHitsThreeTimesAsHardAndAStunOrASlowHoldsTheMonster()
    {
        Field();
        EnemyAIProcess monster = Put("Monster0", 0, 2).GetComponent<EnemyAIProcess>();
        CharacterPanel.Instance.optionCritical = 100;
        CharacterPanel.Instance.currentSturn = 100;

        robot.AttackButton();
        robot.GetWeaponDamage();
        Host.Frame();

        // A critical triples the damage, and the popup shows it as "Criti" followed by the number.
        Assert.Equal(monster.maxHealth - 3 * p.totalAttack, monster.health);
        Assert.Contains(Texts(monster.gameObject), t => t.text == "Criti" + 3 * p.totalAttack);
        Assert.True(monster.isSturn);
        Assert.True(monster.transform.FindChild("SturnFx").gameObject.activeSelf);

        // Without a stun, a weapon with a skill slows the monster down.
        EnemyAIProcess other = Put("Monster0", 1, 2).GetComponent<EnemyAIProcess>();
        // The second monster, at x 1 and still in reach, is hit with no stun but with a skill
        // weapon, so it is slowed to a NavMeshAgent speed of 2.
        CharacterPanel.Instance.currentSturn = -1;
        CharacterPanel.Instance.currentIsSkill = 1;
        robot.GetWeaponDamage();
        Host.Frame();
        Assert.Equal((false, true, 2f), (other.isSturn, other.isSpeedDown, other.GetComponent<NavMeshAgent>().speed));

        // Once the stun (cut to the slow's two seconds) is over, a new stun holds the monster again.
        Scene.Run(3f);
        // Three seconds later the first monster's stun has ended, and a new SturnProcess stuns it
        // again.
        Assert.False(monster.isSturn);
        monster.SendMessage("SturnProcess");
        Scene.Run(1f);
        Assert.True(monster.isSturn);
    }

    [Fact]
    public void TheShotNeedsACannonAndTheBombsSpinAndSpecialTheWeaponToo()
    {
        Field();
        p.currentBoomEx = p.currentBulletEx = 5;

        // With no weapon equipped, neither the shot nor the spin spends anything.
        robot.ShootButton();
        robot.ShootBullet();
        robot.SpinButton();
        robot.AttackSpinDamageProcess();
        Assert.Equal((5, 5), (p.currentBoomEx, p.currentBulletEx));

        Equip(ItemType.CANNON);
        robot.ShootButton();
        robot.ShootBullet();
        robot.SpinButton();
        robot.AttackSpinDamageProcess();
        // A cannon enables the shot, which spends one bullet, but the spin still needs a weapon.
        Assert.Equal((5, 4), (p.currentBoomEx, p.currentBulletEx));

        Equip(ItemType.SWORD);
        robot.AttackSpinDamageProcess();
        // With a sword as well, the spin spends one of each.
        Assert.Equal((4, 3), (p.currentBoomEx, p.currentBulletEx));
    }

    [Fact]
    public void NoActInADialogOrDead()
    {
        Field();
        p.currentBulletEx = 3;
        // A dialog blocks attack, shot, dash and movement alike.
        robot._isDialog = true;
        robot._moveDir = new Vector3(1, 0, 0);

        robot.AttackButton();
        robot.ShootButton();
        robot.DashButton();
        Scene.Run(0.5f);

        // The robot has not moved from its spot at x 100.
        Assert.Equal(100, robot.transform.position.x);
        Assert.False(robot._isAttack || robot._isShoot || robot._isDash || robot._ani.IsPlaying("Attack01"));

        robot._isDialog = false;
        // Death also blocks the spin.
        robot._isDie = true;
        robot.SpinButton();
        Assert.False(robot._isAttackSpin);
    }

    // ---- a field monster ----

    [Fact]
    public void AMonsterChasesAttacksDiesAndPaysOut()
    {
        Field();
        // questWay 1 lets this kill count toward the quest.
        p.questWay = 1;
        UnityEngine.Random.InitState(2);   // its first roll a strike: back from a flee, it may swing from the edge of its reach
        EnemyAIProcess monster = Put("Monster0", 0, 10).GetComponent<EnemyAIProcess>();
        Animation ani = monster.GetComponent<Animation>();
        // The monster at 10 closes in and starts its attack clip; the 0.5 s run checks that the
        // attack layer keeps playing.
        Until(() => ani.IsPlaying("Attack"));
        Scene.Run(0.5f);
        Assert.True(ani.IsPlaying("Attack"));   // its layer's clip goes on under the Run and Idle of the base layer
        int health = p.currentHealth;

        monster.PlayerSightProcessAttack();

        Assert.True(Vector3.Distance(monster.transform.position, robot.transform.position) < 4.5f);
        // A monster's hit costs a tenth of the robot's base health.
        Assert.Equal(health - p.baseHealth / 10, p.currentHealth);

        monster.health = 1;
        // Ten damage against 1 health kills the monster, and the fill clamps at 0.
        monster.EnemyBulletDamage(10);
        Host.Frame();
        Assert.True(monster.isDie && ani.IsPlaying("Airhit"));
        Assert.Equal(0, monster.GetComponentInChildren<Image>().fillAmount);   // its bar empties, no further

        // UpperEnd ends the death fall and destroys the monster, which pays 20 exp and one kill
        // and counts once for the quest.
        monster.UpperEnd();
        Host.Frame();

        // Unity's bool conversion is false for a destroyed object.
        Assert.False(monster);
        Assert.Equal((1, 20, 1), (p.monsterCountNum, p.currentExp, p.questCount));
        Assert.Contains(Texts(GameObject.FindWithTag("Canvas")), t => t.name == "expText" && t.text.StartsWith("20 /"));
    }

    [Fact]
    public void AQuestsMonsterWithNoQuestNpcAboutGoesForTheRobot()
    {
        Field();
        GameObject monster = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Field/Monster0"), new Vector3(100, 0, 10), Quaternion.identity);
        monster.SendMessage("IsnpcOn");   // as a quest's spawner sends it
        EnemyAIProcess process = monster.GetComponent<EnemyAIProcess>();

        // With no quest NPC about, within a second the monster chases the robot and moves toward
        // it without being hurt.
        Scene.Run(1f);

        Assert.Equal(process.maxHealth, process.health);
        Assert.True(process.isChase);
        Assert.True(monster.transform.position.z < 10);
    }

    [Fact]
    public void ADeadMonsterLeavesACoinAQuarterOfTheTimeAndAnItemHalfOfIt()
    {
        Field();
        // A fixed seed makes the drop rolls repeat from run to run.
        UnityEngine.Random.InitState(1);
        EnemyAIProcess[] monsters = Enumerable.Range(0, 200).Select(i => ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Field/Monster0"),
            new Vector3(70 + i % 20 * 3, 0, 40 + i / 20 * 3), Quaternion.identity)).GetComponent<EnemyAIProcess>()).ToArray();
        Host.Frame();

        foreach (EnemyAIProcess monster in monsters)
        {
            monster.isDie = true;
            // Marks each monster dead and ends its fall, which rolls its drop at its own position.
            monster.UpperEnd();
        }

        MonoBehaviour[] dropped = Scene.Live<MonoBehaviour>().Where(b => b is GetCoinProcess || b is GetItemProcess).ToArray();
        // A drop within 0.1 of a monster is counted as that monster's.
        var drops = monsters.Select(m => dropped.Where(b => Vector3.Distance(b.transform.position, m.transform.position) < 0.1f).ToArray()).ToArray();

        // One roll in four leaves a coin (and a fifth of the last quarter's), two in four an item.
        Assert.All(drops, d => Assert.True(d.Length <= 1));
        // A coin chance of 0.25 + 0.05 = 0.3 gives an expected 60 of 200, and the item chance of a
        // half gives 100; the ranges leave room around both.
        Assert.InRange(drops.Count(d => d.Any(b => b is GetCoinProcess)), 40, 80);
        Assert.InRange(drops.Count(d => d.Any(b => b is GetItemProcess)), 80, 120);
    }

    [Fact]
    public void TheGeneratorPlacesGroupsAndFromTheThirdBandBosses()
    {
        // At level 7 the generator places 4 middle bosses of levels 8 to 10 and 17 monsters of
        // levels 1 to 7.
        Field(0, 7);

        Assert.Equal(4, Scene.Live<MiddleBossAIProcess>().Count());
        Assert.All(Scene.Live<MiddleBossAIProcess>(), b => Assert.InRange(b.mLevel, 8, 10));
        Assert.Equal(8 * 2 + 1, Scene.Live<EnemyAIProcess>().Count());
        Assert.All(Scene.Live<EnemyAIProcess>(), m => Assert.InRange(m.mLevel, 1, 7));
    }

    [Fact]
    public void AFieldOfALowLevelHasNoBosses()
    {
        // At level 1 there are no bosses, and every monster is level 1.
        Field(0, 1);

        Assert.Empty(Scene.Live<MiddleBossAIProcess>());
        Assert.All(Scene.Live<EnemyAIProcess>(), m => Assert.Equal(1, m.mLevel));
    }

    // ---- bosses and the cannon soldier ----

    [Fact]
    public void AMiddleBossPatrolsWhereItIsPlaced()
    {
        Field();
        MiddleBossAIProcess boss = Put("MiddleBoss0", 0, 60).GetComponent<MiddleBossAIProcess>();

        // Ten seconds of patrol keep the boss within 6 of where it was put.
        Scene.Run(10f);

        Assert.InRange(Vector3.Distance(boss.transform.position, new Vector3(100, 0, 60)), 0, 6);
    }

    [Fact]
    public void AMiddleBossStrikesAndDiesIntoTheFieldBossDrops()
    {
        Field();
        MiddleBossAIProcess boss = Put("MiddleBoss0", 0, -3).GetComponent<MiddleBossAIProcess>();   // facing the robot as placed
        boss.isQuestBoss = true;   // which turns and lifts the boss camera while the robot is near
        Transform bossCam = GameObject.Find("BossCamRotate").transform;
        int health = p.currentHealth;

        boss.PlayerSightProcessAttack();
        Assert.True(p.currentHealth < health);
        health = p.currentHealth;
        // The long attack's damage lands within the half second, and the boss camera is lifted to
        // 1.7 while the quest boss is near.
        boss.PlayerSightProcessLongAttack01();
        Scene.Run(0.5f);
        Assert.True(p.currentHealth < health);
        Assert.Equal(new Vector3(0, 1.7f, 0), bossCam.localPosition);

        boss.EnemyBulletDamage(10);
        Assert.Equal(boss.maxHealth - 10, boss.health);
        boss.EnemyBulletDamage(boss.health);
        Host.Frame();
        // After death the camera returns to zero.
        boss.EnemyDie();
        Host.Frame();
        Assert.Equal(Vector3.zero, bossCam.localPosition);

        // The kill counts one monster, raises chipshopCount to 2 and ends at level 2 with 50 exp.
        Assert.Equal((1, 2), (p.monsterCountNum, p.chipshopCount));
        Assert.Equal((2, 200 - 150), (p.playerLevel, p.currentExp));
        // Three horn or eye items are dropped.
        Assert.Equal(3, Scene.Live<GetItemProcess>().Count(i => i.horn || i.eye));
    }

    [Fact]
    public void ABombsKillCountsOnlyTheCopyItBroughtDown()
    {
        Field(equipped: true);
        p.currentBoomEx = 2;
        MiddleBossAIProcess near = Put("MiddleBoss0", 0, 2).GetComponent<MiddleBossAIProcess>();
        GameObject[] far = { Put("MiddleBoss0", 40, 0), Put("MiddleBoss0", -40, 0), Put("MiddleBoss0", 0, 40) };
        near.health = 1;

        // The bomb kills only the boss at 2 with 1 health, and the three bosses 40 away survive,
        // so only one kill is counted.
        Scene.Act("bomb");
        Scene.Act("EnemyDie");

        Assert.False(near);
        Assert.All(far, boss => Assert.True(boss));
        Assert.Equal(1, p.monsterCountNum);
    }

    [Fact]
    public void TheGoblinKingStrikesAndLeavesABigCoin()
    {
        Field();
        BossAIProcess king = Put("GoblinKing", 0, 3).GetComponent<BossAIProcess>();
        int health = p.currentHealth;

        // The king's melee costs between 1 and 9 health.
        king.PlayerMeleeAttack();
        CharacterPanel.Instance.optionCritical = CharacterPanel.Instance.currentSturn = 100;
        robot.AttackButton();
        robot.GetWeaponDamage();
        Assert.InRange(health - p.currentHealth, 1, 9);
        Assert.Equal(king.maxHealth - 3 * p.totalAttack, king.health);
        // Near the king the robot's attack reach is 4; after the king's death it is back to 2.5.
        Assert.Equal(4f, robot._attackDistance);

        king.EnemyBulletDamage(king.health);
        Host.Frame();
        king.EnemyDie();
        Host.Frame();

        GetCoinProcess coin = Scene.Live<GetCoinProcess>().Single();
        // The king's coin is level 240 and drawn four times as large.
        Assert.Equal((240, 4f), (coin.monsterLevel, coin.transform.localScale.x));
        Assert.Equal(2.5f, robot._attackDistance);
    }

    /// <summary>The cannon soldier 8 before the robot, once it has turned to the robot and attacks again.</summary>
    static CannonAIProcess AimingCannon()
    {
        CannonAIProcess cannon = Put("CannonSoldier", 0, 8).GetComponent<CannonAIProcess>();
        // Running 2.5 s and then waiting for the Attack clip makes sure the cannon has turned to
        // the robot first.
        Scene.Run(2.5f);
        Until(() => cannon.GetComponent<Animation>().IsPlaying("Attack"));
        return cannon;
    }

    [Fact]
    public void TheCannonSoldierShootsTheRobotAndDies()
    {
        Field();
        CannonAIProcess cannon = AimingCannon();
        int health = p.currentHealth;

        cannon.ShootArrow();
        // The shot is a level-1 bullet with an attackPerDivi of 10.
        Assert.Equal((1, 10), (Scene.Live<AllBulletShoot>().Single().mLevel, Scene.Live<AllBulletShoot>().Single().attackPerDivi));
        Scene.Run(1.5f);

        // The shot costs 2 to 2.2 tenths of base health: with a base health of 100 that is 20 to
        // 22.
        Assert.InRange(health - p.currentHealth, 2 * p.baseHealth / 10, 2.2f * p.baseHealth / 10);
        Assert.Empty(Scene.Live<AllBulletShoot>());

        cannon.EnemyBulletDamage(10);
        Assert.Equal(cannon.maxHealth - 10, cannon.health);
        cannon.EnemyDie();
        Host.Frame();
        // The cannon soldier pays 30 exp.
        Assert.Equal((1, 30), (p.monsterCountNum, p.currentExp));
    }

    [Fact]
    public void AShotGoesByTheRobotInABigAttack()
    {
        Field(equipped: true);
        CannonAIProcess cannon = AimingCannon();
        int health = p.currentHealth;

        // While the spin's zoom lasts, the shot passes by without damage.
        robot.SpinButton();
        cannon.ShootArrow();
        Scene.Run(1f);

        Assert.Equal(health, p.currentHealth);

        // The spin's effect ends the zoom, and with it the big attack.
        p.currentBoomEx = p.currentBulletEx = 1;
        // The spin's effect, and 0.6 s after it, end the zoom, so the next shot hurts.
        robot.AttackSpinDamageProcess();
        Scene.Run(0.6f);
        cannon.ShootArrow();
        Scene.Run(1f);

        Assert.False(robot._isZoomInOut);
        Assert.True(p.currentHealth < health);
    }

    [Fact]
    public void ATornadoPatrolsFromWaypointToWaypointAwayFromTheRobot()
    {
        Field();
        GameObject tornado = Scene.Object("Tornado");
        tornado.transform.position = new Vector3(300, 0, 0);
        // The tornado is assembled by hand: an agent that stops 0.1 short of each stake, and its
        // process.
        tornado.AddComponent<NavMeshAgent>().stoppingDistance = 0.1f;   // halts a little short of each stake, as an agent does
        TornadoProcess process = tornado.AddComponent<TornadoProcess>();
        GameObject path = Scene.Object("PathPos0", tornado);
        process.pathPos = new[] { path.transform }.Concat(Enumerable.Range(1, 9).Select(i =>
        {
            Transform stake = Scene.Object("PathPos" + i, path).transform;
            // The nine stakes sit under PathPos0 at (i % 3 × 6, 0, i / 3 × 6): i 1 at (6, 0, 0), i
            // 4 at (6, 0, 6), i 9 at (0, 0, 18).
            stake.localPosition = new Vector3(i % 3 * 6, 0, i / 3 * 6);
            return stake;
        })).ToArray();
        Host.Frame();
        // Two frames so the process starts and picks its first waypoint.
        Host.Frame();
        int first = process.pathNum;

        Scene.Run(3f);

        // Within three seconds it moves on to another waypoint.
        Assert.NotEqual(first, process.pathNum);
    }

    // ---- traps and resource nodes ----

    [Fact]
    public void TrapsHitTheRobotItTouchesAndTheirCannonsShoot()
    {
        Field();
        // Each trap hit costs a tenth of max health.
        int tenth = p.currentMaxHealth / 10, health = p.currentHealth;

        Put("TreeTrap", 0, 0);
        // A tree trap put on the robot hits it right away.
        Assert.Equal(health - tenth, p.currentHealth);

        GameObject thorn = Put("ThornTrap", 0, 30);
        robot.transform.position = thorn.transform.position;
        Host.Frame();
        // A thorn trap does nothing until ColliderOn turns its collider on.
        Assert.Equal(health - tenth, p.currentHealth);
        thorn.SendMessage("ColliderOn");
        Host.Frame();
        Assert.Equal(health - 2 * tenth, p.currentHealth);

        Put("VineTrap", 0, 40).SendMessage("ShootBullet");
        Scene.Run(1.2f);
        // The vine's bullet reaches the robot's area in 1.2 s and hits when its collider is on.
        Scene.Live<TrapVineBulletProcess>().Single().CollOn();
        Host.Frame();
        Assert.Equal(health - 3 * tenth, p.currentHealth);

        // A trap cannon turns to the robot south of it between its shots.
        robot.transform.position = new Vector3(100, 0, 100);
        GameObject cannon = Put("OneCannonTrap", 0, 108);
        // The trap cannon turns to the robot in 2 s and shoots once its Trap_Ani clip plays.
        Scene.Run(2f);
        Until(() => cannon.GetComponent<Animation>().IsPlaying("Trap_Ani"));
        health = p.currentHealth;
        cannon.SendMessage("ShootBullet");
        Scene.Run(1.5f);
        Assert.True(p.currentHealth < health);
    }

    [Fact]
    public void AWordsClipEventReachesOnlyWhatPlayedTheClipSinceTheWordBefore()
    {
        Field();
        GameObject cannon = Put("OneCannonTrap", 0, 8);
        cannon.GetComponent<TrapOneConnonProcess>().attackTime = 100;   // after the first shot, one more 3 s later
        int health = p.currentHealth;

        // After 5 s the first ShootBullet word hits; the second comes with no new play of the clip
        // and reaches nothing.
        Scene.Act("wait:5");
        Scene.Act("ShootBullet");
        Assert.True(p.currentHealth < health);

        health = p.currentHealth;
        Scene.Act("ShootBullet");
        Assert.Equal(health, p.currentHealth);
    }

    [Fact]
    public void BombsDestroyATrapAndCountIt()
    {
        Field();
        TrapThornProcess trap = Put("ThornTrap", 0, 6).GetComponent<TrapThornProcess>();

        Put("Bomb", 0, 5);
        Put("Bomb", 0, 5);
        // Two bombs destroy the thorn trap, and it is counted once.
        Scene.Run(1f);

        Assert.False(trap);
        Assert.Equal(1, p.trapCountNum);

        // A monster that walks into a bomb after its blast takes nothing from it.
        Put("Bomb", 0, 20);
        // After 0.6 s the blast is over, so the monster put there afterwards keeps full health.
        Scene.Run(0.6f);
        EnemyAIProcess monster = Put("Monster0", 0, 20).GetComponent<EnemyAIProcess>();
        Assert.Equal(monster.maxHealth, monster.health);
    }

    [Fact]
    public void ResourceNodesPayTheirOreCoalOrBrimstoneWithThePopupAndTheStuffPoint()
    {
        Field();
        StuffProcess ore = Put("Ore", 0, 6).GetComponent<StuffProcess>();
        CoalProcess coal = Put("Coal", 2, 6).GetComponent<CoalProcess>();
        PlayerStatusUIView view = GameObject.FindWithTag("Canvas").GetComponent<PlayerStatusUIView>();

        // Two bombs between the ore and the coal break both nodes.
        for (int i = 0; i < 2; i++) Put("Bomb", 1, 5);
        Scene.Run(2f);

        Assert.InRange(p.oreStone, 1, 2);
        Assert.InRange(p.oreSilver, 1, 2);
        Assert.InRange(p.stuffCoal + p.stuffBrim, 1, 3);
        // Each broken node adds one stuff point, and the popup opens.
        Assert.Equal(2, p.stuffPoint);
        Assert.True(view.getItemWindow.activeSelf);
        Assert.False(ore);
        // The coal node is gone a second after the ore.
        Scene.Run(1f);
        Assert.False(coal);
    }

    // ---- drops ----

    [Fact]
    public void TouchingADropPaysItWithThePopupAndCountsItForTheQuest()
    {
        Field();
        p.questWay = 1;
        PlayerStatusUIView view = GameObject.FindWithTag("Canvas").GetComponent<PlayerStatusUIView>();
        // A coin of monster level 5 pays 15 to 19 gold, and repairsGold takes the same amount.
        Put("Coin", 0, 3).GetComponent<GetCoinProcess>().monsterLevel = 5;
        Put("Point", 0, 6);
        string bone = Put("Item_bone", 0, 9).GetComponent<ResultItemProcess>().questId;
        // The quest is the one whose id matches the bone's; FindIndex returns -1 if none matches.
        p.questLevel = World.Data.QuestData.FindIndex(q => q.questId == bone);

        robot._moveDir = new Vector3(0, 0, 1);
        // Walking along z for a second picks up the drops at 3, 6 and 9.
        Scene.Run(1f);

        Assert.InRange(p.playerGold, 15, 19);
        Assert.Equal(p.playerGold, p.repairsGold);
        Assert.InRange(p.playerPoint, 1, 3);
        Assert.InRange(p.stuffBone, 1, 2);
        Assert.Equal(1, p.questCount);
        Assert.Equal((view.getItemText[0].text, view.getItemText[1].text), ("en 159", p.stuffBone.ToString()));
        Assert.Empty(Scene.Live<GetCoinProcess>());
    }

    [Fact]
    public void TheQuestCountsOnlyItsOwnKindAndStopsAtItsTarget()
    {
        Field();
        ResultItemProcess kill = Put("Monster0", 0, 10).GetComponent<ResultItemProcess>();
        p.questLevel = 1;
        string id = World.Data.QuestData[1].questId;
        int target = World.Data.QuestData[1].questCount;

        kill.questId = id;
        kill.QuestCheckProcess();
        // Without questWay 1, nothing is counted.
        Assert.Equal(0, p.questCount);

        p.questWay = 1;
        // Counting stops at the quest's target even after extra kills.
        for (int i = 0; i < target + 2; i++) kill.QuestCheckProcess();
        Assert.Equal(target, p.questCount);

        p.questCount = 0;
        kill.questId = "other";
        // A different id is not counted.
        kill.QuestCheckProcess();
        Assert.Equal(0, p.questCount);
    }

    // ---- death and leaving ----

    [Fact]
    public void TheRobotDiesOnceOpensTheDieWindowAndTheBaseTakesItHome()
    {
        Field();
        GameObject dieWindow = GameObject.FindWithTag("Canvas").transform.FindChild("DieWindow_Root").gameObject;
        p.currentExp = 33;

        // A hit larger than the remaining health kills the robot, which stops at 0 and plays Die.
        robot.SendMessage("PlayerDamage", 10000);

        Assert.Equal((0, true, true), (p.currentHealth, robot._isDie, robot._ani.IsPlaying("Die")));
        Assert.True(dieWindow.activeSelf && robot._dieFx.activeSelf);

        robot._dieFx.SetActive(false);
        // A dead robot ignores further hits, so the effect stays off.
        robot.SendMessage("PlayerDamage", 10);
        Assert.False(robot._dieFx.activeSelf);

        Scene.Act("TelePortGoVillage");   // the die window's button

        Assert.Equal(44, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        Assert.Null(GameObject.FindWithTag("Player"));
        // The base takes the robot to scene 44 with the exp saved, and the field's robot is gone.
        Assert.Equal(33, ZPlayerPrefs.GetInt("currentExp"));
    }
}
