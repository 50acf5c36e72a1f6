// A field (1 forest, 2 winter, 3 desert, 4 volcano: the town's field buttons): the teleport base
// that places the chosen robot, the battle HUD on the "Canvas" with its die window, the state window
// holding the equipment (CharacterPanel, Inventory), the "SceneManager" with the drop generator,
// the monster generator with its group and boss spots, a cannon soldier, the goblin king, traps and
// resource nodes, and the prefabs of monsters, projectiles and drops. Words beside the generic
// ones: the robot's acts "attack", "shoot", "bomb", "spin", "special" (the button, then its clip's
// events), "dash", "defence", "move:X:Z[:S]" (the joystick held that way for S seconds, or one); an animation
// event's name goes to the objects whose clip sends it. The host delivers the trigger messages of
// touching colliders, and shows the robot's numbers ("status") and what lies near it ("field").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class FieldScene
{
    // Which clips send each animation event: the robot's acts, the monsters' attacks and deaths (a
    // middle boss's attack events come from its three attack clips), the traps' Trap_Ani and the
    // vine's strike; the centipede quest's are QuestScene's.
    static readonly Dictionary<string, string> Events = new Dictionary<string, string>
    {
        { "GetWeaponDamage", "Attack01 Attack02 Attack03" }, { "ShootBullet", "Shoot Trap_Ani" },
        { "AttackBDamageProcess", "Boom" }, { "AttackSpinDamageProcess", "DashSpin" }, { "AttackSDamageProcess", "Special" },
        { "EnemySightProcessAttackSpeedBigBoomb", "Special" }, { "EnemySightProcessAttackSpeedOptionSpawn", "Special" },
        { "EnemySightProcessAttackHeavyBigBoomb", "Special" },
        { "PlayerSightProcessAttack", "Attack Attack01 Attack02" }, { "PlayerSightProcessGroundAttack", "Attack03" },
        { "PlayerSightProcessCenterGroundAttack", "Attack03" }, { "GroundFx", "Attack03" }, { "GroundAttackFx", "Attack03" }, { "SoundOn", "Attack03" },
        { "PlayerSightProcessLongAttack01", "Attack01 Attack02 Attack03" }, { "PlayerSightProcessLongAttack02", "Attack01 Attack02 Attack03" },
        { "PlayerSightProcessLongAttack03", "Attack01 Attack02 Attack03" }, { "PlayerSightProcessLongAttack04", "Attack01 Attack02 Attack03" },
        { "PlayerSightProcessLongAttack05", "Attack01 Attack02 Attack03" }, { "PlayerSightProcessLongAttack06", "Attack01 Attack02 Attack03" },
        { "DummyFxOn", "Attack01 Attack02 Attack03" }, { "DummysFxOn", "Attack01 Attack02 Attack03" }, { "DummysFxOff", "Attack01 Attack02 Attack03" },
        { "BackOn", "Attack01 Attack02 Attack03" }, { "BackOff", "Attack01 Attack02 Attack03" }, { "WaitOn", "Attack01 Attack02 Attack03" },
        { "RushOn", "Attack Attack01 Attack02 Attack03" }, { "RushOff", "Attack Attack01 Attack02 Attack03" },
        { "UpperEnd", "Airhit" }, { "ShootArrow", "Attack" }, { "EnemyDie", "Die" },
        { "PlayerMeleeAttack", "Attack01 Attack02" }, { "Attack02Event", "Attack02" }, { "Attack03Event", "Attack03" },
        { "ColliderOn", "Trap_Ani" }, { "ColliderOff", "Trap_Ani" }, { "TrapSoundPlay", "Trap_Ani" },
        { "FxOn", "TrapVine_Ani" }, { "CollOn", "TrapVine_Ani" }, { "CollOff", "TrapVine_Ani" },
    };
    // What each robot's Special clip sends.
    static readonly string[][] Specials =
    {
        new[] { "AttackSDamageProcess" },
        new[] { "EnemySightProcessAttackSpeedBigBoomb", "EnemySightProcessAttackSpeedOptionSpawn" },
        new[] { "EnemySightProcessAttackHeavyBigBoomb" },
        new[] { "AttackSDamageProcess" },
    };

    static PlayerBase Robot { get { return GameObject.FindWithTag("Player").GetComponent<PlayerBase>(); } }

    /// <summary>The robot's acts as words, and the clip table their events go by (the field's and the tutorial's).</summary>
    internal static void RobotWords()
    {
        foreach (var e in Events) Scene.EventClips[e.Key] = e.Value;
        Scene.Words["attack"] = _ => Act(r => r.AttackButton(), "GetWeaponDamage");
        Scene.Words["shoot"] = _ => Act(r => r.ShootButton(), "ShootBullet");
        Scene.Words["bomb"] = _ => Act(r => r.BoomButton(), "AttackBDamageProcess");
        Scene.Words["spin"] = _ => Act(r => r.SpinButton(), "AttackSpinDamageProcess");
        Scene.Words["special"] = _ => Act(r => r.SpecialButton(), Specials[PlayerData.Instance.robotSelect]);
        Scene.Words["dash"] = _ => Act(r => r.DashButton());
        Scene.Words["defence"] = _ => Act(r => r.DefenceButton());
        Scene.Words["move"] = arg =>
        {
            float[] xz = arg.Split(':').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            Robot._moveDir = new Vector3(xz[0], 0, xz[1]);
            Scene.Run(xz.Length > 2 ? xz[2] : 1f);
            Robot._moveDir = Vector3.zero;
        };
    }

    /// <summary>Field N: 1 forest, 2 winter, 3 desert, 4 volcano.</summary>
    public static void Build(int field)
    {
        RobotWords();

        // The HUD, its die window and the state window with the equipment.
        PlayerStatusUIView view = Scene.Add<PlayerStatusUIView>("Canvas", tag: "Canvas", arrays: 4);
        foreach (GameObject w in new[] { view.levelUpFx, view.getItemWindow, view.stateWindow, view.questFailureWindow }) w.SetActive(false);
        GameObject die = Scene.Add<DieWindowLanguage>("DieWindow_Root", view.gameObject, arrays: 6).gameObject;
        die.SetActive(false);
        Scene.Add<DashBarProcess>("DashBar", view.gameObject);
        Scene.Sit("StateWindowOpen", view.gameObject);
        Scene.Object("Joystick", view.gameObject);
        // The teleport window, which the base shows when the robot walks in, and the die window hold the way back to the town.
        Scene.Sit("TelePortGoVillage", Scene.Object("TeleportWindow_Root", view.gameObject), die);
        // The state window that the HUD's state button opens is the one holding the equipment.
        GameObject state = view.stateWindow = Scene.Object("CharacterStateWindow_Root", view.gameObject);
        Scene.Add<CharacterPanel>("CharacterPanel", state);
        Scene.Add<Inventory>("Inventory", state).allSlots = ItemsScene.Slots(state);
        GameObject host = Scene.Object("FieldHost", view.gameObject);
        host.AddComponent<FieldHost>();

        GameObject coin = Coin("Field/Coin", true), point = Coin("Field/Point", false), cbt = Scene.Cbt("Field/CBT");
        Scene.Add<MonsterItemGenerator>("SceneManager", set: g =>
        {
            g.gameObject.AddComponent<SceneManager>();
            g.monsterItems = new[] { "bone", "head", "rope", "kettle", "bag" }.Select(Item).ToArray();
            g.commonItems = new[] { "oil", "power", "powerBox" }.Select(Item).ToArray();
            g.fieldBossItems = new[] { "horn", "eye" }.Select(Item).ToArray();
            g.bossItemPrap = Scene.Prefab("Field/BossItems", r => { for (int i = 0; i < 3; i++) Scene.Object("ItemPos" + i, r).transform.localPosition = new Vector3(i * 2 - 2, 0, 2); });
        });

        GameObject cameraRoot = Scene.Object("CameraRoot");
        cameraRoot.AddComponent<Animation>();
        cameraRoot.AddComponent<CameraZoomProcess>();
        GameObject camera = Scene.Object("MainCamera", Scene.Object("BossCamRotate", Scene.Object("CameraRotate", cameraRoot)), "MainCamera");
        camera.transform.parent.parent.gameObject.AddComponent<Animation>();
        camera.AddComponent<Camera>();
        camera.AddComponent<DepthSort>();
        for (int i = 1; i <= 4; i++) Scene.At(Scene.Object("EscapePos0" + i), (i % 2 * 2 - 1) * 30, i < 3 ? 30 : 90);

        // The base places the chosen robot at its start point.
        GameObject bulletPrefab = Bullet(), bomb = Bomb(), bigFx = Scene.Prefab("Field/BigAttackFx", fx => fx.AddComponent<ZoomOnOff>());
        GameObject[][] specials = { new GameObject[0], new[] { SpeedBullet(), OptionRobot(bulletPrefab) }, new[] { HeavyMissile() }, new GameObject[0] };
        GameObject[] robots = Enumerable.Range(0, 4).Select(n => RobotPrefab(n, bulletPrefab, bomb, bigFx, specials[n])).ToArray();
        Transform start = Scene.At(Scene.Object("StartPoint"), 0, -3).transform;
        Scene.Add<TeleportBase>("TelePortBaseRoot", set: t =>
        {
            t.gameObject.AddComponent<SphereCollider>();
            t.transform.localScale = new Vector3(8, 1, 8);
            t.startPoint = start;
            t.robots = robots;
        });

        // Monster groups and bosses by the player's level, five levels a tier from the field's band.
        GameObject[] monsters = Enumerable.Range(0, 5).Select(i => Monster(i, coin, point, cbt)).ToArray();
        GameObject[] bosses = Enumerable.Range(0, 2).Select(i => MiddleBoss(i, cbt)).ToArray();
        Scene.Add<FieldMonserGenerator>("FieldMonserGenerator", set: g =>
        {
            g.monsterPrefabs = monsters;
            g.bossMonsterPrefabs = bosses;
            g.groupPos = Enumerable.Range(0, 20).Select(i => Scene.At(Scene.Object("GroupPos" + i, g.gameObject), i % 5 * 20 - 40, 20 + i / 5 * 20).transform).ToArray();
            g.BossMonsterPos = Enumerable.Range(0, 10).Select(i => Scene.At(Scene.Object("BossPos" + i, g.gameObject), i * 10 - 45, 110).transform).ToArray();
            g.monstersPosRootPrefab = Scene.Prefab("Field/MonsterGroup", r => Scene.Object("Spot", r).transform.localPosition = new Vector3(3, 0, 0));
            g.level01 = (field - 1) * 15 + 1;
            g.level02 = g.level01 + 3;
            g.level03 = g.level01 + 6;
            g.level04 = g.level01 + 9;
            g.level05 = g.level01 + 12;
        });

        Place(monsters[0], 0, 14).SendMessage("LevelSelect", (field - 1) * 15 + 1);
        Place(CannonSoldier(coin, cbt), 20, 10).GetComponent<CannonAIProcess>().mLevel = (field - 1) * 15 + 1;
        Place(GoblinKing(coin, cbt), 0, 130);
        GameObject bullet = BossBullet("TrapBullet", 10);
        Place(Trap<TrapThornProcess>("ThornTrap", cbt, t => t.attackTime = 2), -8, 6);
        Place(Trap<TrapTreeProcess>("TreeTrap", cbt, t => { t.attackTime = 2; Hurts(t.gameObject); }), -12, 6);
        Place(Trap<TrapRollProcess>("RollTrap", cbt, t => Hurts(t.gameObject)), -16, 6);
        Place(Trap<TrapWallProcess>("WallTrap", cbt, t => Hurts(t.gameObject)), -20, 6);
        Place(Trap<TrapVineProcess>("VineTrap", cbt, t => { t.attackTime = 3; t.vineBulletPrefab = VineStrike(); }), -8, 14);
        Place(Trap<TrapOneConnonProcess>("OneCannonTrap", cbt, t => { t.attackTime = 3; t.bullet = bullet; }), -12, 14);
        Place(Trap<TrapFiveCannonProcess>("FiveCannonTrap", cbt, t => { t.attackTime = 3; t.bullet = bullet; }), -16, 14);
        Place(Trap<TrapGuideCannonProcess>("GuideCannonTrap", cbt, t => { t.attackTime = 3; t.bullet = bullet; }), -20, 14);
        Place(Ore(cbt), 3, 3);
        Place(Coal(cbt), -3, 3);
    }

    /// <summary>The robot's button, then the events its clip sends.</summary>
    static void Act(Action<PlayerBase> button, params string[] events)
    {
        PlayerBase robot = Robot;
        button(robot);
        foreach (string e in events) Scene.Event(e, robot.gameObject);
    }

    static GameObject Place(GameObject prefab, float x, float z)
    {
        return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);
    }

    // ---- the robots and what they fire ----

    /// <summary>
    /// Robot N (0 proto, 1 speed, 2 heavy, 3 bomber): its mesh, BulletTarget and firing points,
    /// its effects, the loadout's bullet and bomb, and its own special.
    /// </summary>
    static GameObject RobotPrefab(int n, GameObject bullet, GameObject bomb, GameObject bigFx, GameObject[] special)
    {
        return Scene.Prefab("Field/Robot" + n, r =>
        {
            r.tag = "Player";
            r.AddComponent<CharacterController>();
            r.AddComponent<AudioSource>();
            PlayerBase p = r.AddComponent<PlayerBase>();
            p._ani = r.AddComponent<Animation>();
            Scene.Object("battleKebinMesh", r);
            Scene.Object("BulletTarget", r, "BulletTarget").transform.localPosition = new Vector3(0, 1, 0);
            p._attackPos = Scene.Object("AttackPos", r).transform;
            p._attackPos.localPosition = new Vector3(0, 0, 1.5f);
            p._shootPos = p._bigShottPos = Scene.Object("ShootPos", r).transform;
            p._shootPos.localPosition = new Vector3(0, 0, 1);
            p._bulletPrefab = bullet;
            p._bigBoomFxPrefab = bomb;
            p._bigshootFxPrefab = p._bigSpinFxPrefab = bigFx;
            p.robotBooms = special;
            p._dashFx = Scene.Object("DashFx", r);
            p._dieFx = Scene.Object("DieFx", r);
            p._shieldRoot = Scene.Object("ShieldRoot", r);
            foreach (GameObject fx in new[] { p._dashFx, p._dieFx, p._shieldRoot }) fx.SetActive(false);
        });
    }

    internal static GameObject Bullet()
    {
        return Scene.Prefab("Field/Bullet", b =>
        {
            b.AddComponent<AudioSource>();
            b.AddComponent<SphereCollider>();
            Scene.Fill(b.AddComponent<BulletMove>(), 4);
        });
    }

    internal static GameObject Bomb()
    {
        return Scene.Prefab("Field/Bomb", b =>
        {
            b.AddComponent<AudioSource>();
            b.AddComponent<SphereCollider>();
            b.AddComponent<ZoomOnOff>();
            BoombExposion e = b.AddComponent<BoombExposion>();
            e.boomRoot = b;
            Scene.Fill(e);
            e.boomFx.SetActive(false);
        });
    }

    static GameObject SpeedBullet()
    {
        return Scene.Prefab("Field/SpeedBullet", b =>
        {
            b.AddComponent<ZoomOnOff>();
            RobotSpeedBullet s = b.AddComponent<RobotSpeedBullet>();
            Scene.Fill(s);
            foreach (GameObject part in new[] { s._ring, s._Glow, s._fireTraile, s._spark }) part.SetActive(false);
        });
    }

    static GameObject OptionRobot(GameObject bullet)
    {
        return Scene.Prefab("Field/OptionRobot", o =>
        {
            o.AddComponent<AudioSource>();
            RobotOtionProcess r = o.AddComponent<RobotOtionProcess>();
            r._ani = o.AddComponent<Animation>();
            r.bullet = bullet;
            Scene.Fill(r);
            r.optionRobotMesh.SetActive(false);
            r.spawnFx.SetActive(false);
        });
    }

    static GameObject HeavyMissile()
    {
        return Scene.Prefab("Field/HeavyMissile", m =>
        {
            m.AddComponent<SphereCollider>();
            m.AddComponent<ZoomOnOff>();
            Scene.Fill(m.AddComponent<HeavyMisileProcess>());
        });
    }

    // ---- monsters ----

    /// <summary>
    /// The parts every monster looks up: sound, body, clips, the health bar and level label, its hit
    /// effects, firing point and patrol points, and the quest kind its kill counts for.
    /// </summary>
    static void Body(GameObject m, string questId, bool walks = true)
    {
        m.tag = "Monster";
        m.AddComponent<AudioSource>();
        m.AddComponent<CharacterController>();
        m.AddComponent<Animation>();
        m.AddComponent<ResultItemProcess>().questId = questId;
        if (walks) m.AddComponent<NavMeshAgent>();
        GameObject canvas = Scene.HealthBar(m).transform.parent.parent.gameObject;
        canvas.AddComponent<CameraFacingBillboard>();
        Scene.Object("Link_LevelText", canvas).AddComponent<Text>();
        foreach (string part in new[] { "PlayerHitFx", "SturnFx", "SpeedDownFx" }) Scene.Object(part, m);
        Scene.Object("AttackPos", m).transform.localPosition = new Vector3(0, 0, 2);
        if (!walks) return;
        GameObject patrol = Scene.Object("PatrolPos01", m);
        Scene.Object("PatrolPos02", patrol).transform.localPosition = new Vector3(4, 0, 0);
        Scene.Object("PatrolPos03", patrol).transform.localPosition = new Vector3(0, 0, 4);
    }

    /// <summary>
    /// The quest a kill or pickup of kind N counts for: the N-th of the search NPC's quests, which
    /// wait for that count (QuestScene gives the search NPC levels 0-4, 50-54, 100-104, 150-154), so
    /// no NPC quest that counts itself shares the id.
    /// </summary>
    static string SearchQuest(int n)
    {
        return "q" + (n / 5 * 50 + n % 5);
    }

    /// <summary>Field monster kind N (0-4), counted for SearchQuest(N).</summary>
    static GameObject Monster(int n, GameObject coin, GameObject point, GameObject cbt)
    {
        return Scene.Prefab("Field/Monster" + n, m =>
        {
            Body(m, SearchQuest(n));
            EnemyAIProcess e = m.AddComponent<EnemyAIProcess>();
            e.monsterNumber = 250 + n;
            e.monsterSpeed = 3.5f;
            e.attackDist = 4.5f;
            e.resultExp = 20 + n * 10;
            e.coinPrefab = coin;
            e.pointPrefab = point;
            e.cbtPrefab = cbt;
            Scene.Fill(e, 2);
        });
    }

    static GameObject MiddleBoss(int n, GameObject cbt)
    {
        GameObject longAttack = BossBullet("BossBullet", 15), ground = BossBullet("BossGroundDamage", 0);
        return Scene.Prefab("Field/MiddleBoss" + n, m =>
        {
            Body(m, SearchQuest(5 + n));
            // The long attacks fly from a row before the boss.
            GameObject far = Scene.Object("LongAttackPos01", m);
            far.transform.localPosition = new Vector3(0, 0, 2);
            for (int i = 2; i <= 5; i++) Scene.Object("LongAttackPos0" + i, far).transform.localPosition = new Vector3(i * 2 - 7, 0, 0);
            MiddleBossAIProcess b = m.AddComponent<MiddleBossAIProcess>();
            b.monsterNumber = 260 + n;
            b.attack01 = "Attack01";
            b.attack02 = "Attack02";
            b.attack03 = "Attack03";
            b.attackDist = 6;
            b._camChangeDistance = 15;
            b.resultExp = 200;
            b.isFieldMonster = true;
            b.cbtPrefab = cbt;
            b.longDamageFxPrefab = longAttack;
            b.groundDamageFxPrefab = ground;
            Scene.Fill(b, 3);
        });
    }

    /// <summary>The goblin king: a boss of its own, with fixed health.</summary>
    static GameObject GoblinKing(GameObject coin, GameObject cbt)
    {
        return Scene.Prefab("Field/GoblinKing", m =>
        {
            Body(m, SearchQuest(7));
            BossAIProcess b = m.AddComponent<BossAIProcess>();
            b.health = b.maxHealth = 3000;
            b.chaseDist = 30;
            b.attackDist = 5;
            b._camChangeDistance = 15;
            b.coinPrefab = coin;
            b.cbtPrefab = cbt;
            Scene.Fill(b);
            b.swordTrail.SetActive(false);
        });
    }

    static GameObject CannonSoldier(GameObject coin, GameObject cbt)
    {
        GameObject bullet = EnemyBullet();
        return Scene.Prefab("Field/CannonSoldier", m =>
        {
            Body(m, SearchQuest(8), false);
            CannonAIProcess c = m.AddComponent<CannonAIProcess>();
            c.monsterNumber = 265;
            c._attackDistance = 30;
            c.resultExp = 30;
            c.bulletPrefab = bullet;
            c.attackPos = m.transform.FindChild("AttackPos");
            c.coinPrefab = coin;
            c.cbtPrefab = cbt;
            Scene.Fill(c, 2);
        });
    }

    static GameObject EnemyBullet()
    {
        return Scene.Prefab("Field/EnemyBullet", b =>
        {
            b.AddComponent<SphereCollider>();
            Scene.Fill(b.AddComponent<AllBulletShoot>());
        });
    }

    /// <summary>
    /// A boss's projectile or, at speed 0, its ground damage; also the trap cannons' bullet. It hurts
    /// the player it touches (a tenth of the health unless the shooter sends its own divisor);
    /// BasicMove carries it and removes it after 10 s.
    /// </summary>
    static GameObject BossBullet(string name, float speed)
    {
        return Scene.Prefab("Field/" + name, b =>
        {
            b.AddComponent<SphereCollider>();
            b.AddComponent<BasicMove>().speed = speed;
            EnemyBossBullet e = b.AddComponent<EnemyBossBullet>();
            e.attackPerDivi = 10;
            Scene.Fill(e);
        });
    }

    // ---- traps and resource nodes (tagged "Stuff" and "Coal": the bombs reach them) ----

    static GameObject Trap<T>(string name, GameObject cbt, Action<T> set) where T : MonoBehaviour
    {
        return Scene.Prefab("Field/" + name, t =>
        {
            t.tag = "Stuff";
            t.AddComponent<AudioSource>();
            t.AddComponent<Animation>();
            t.AddComponent<BoxCollider>();
            t.AddComponent<ResultItemProcess>();
            Scene.HealthBar(t);
            T trap = t.AddComponent<T>();
            typeof(T).GetField("root").SetValue(trap, t);
            typeof(T).GetField("cbtPrefab").SetValue(trap, cbt);
            set(trap);
            Scene.Fill(trap);
        });
    }

    // A trap's moving part that hurts the player it touches.
    static void Hurts(GameObject trap)
    {
        GameObject part = Scene.Object("HitArea", trap);
        part.AddComponent<BoxCollider>();
        Scene.Fill(part.AddComponent<TrapDamageprocess>());
    }

    static GameObject VineStrike()
    {
        return Scene.Prefab("Field/VineStrike", v =>
        {
            v.AddComponent<Animation>();
            TrapVineBulletProcess p = v.AddComponent<TrapVineBulletProcess>();
            p.root = v;
            p._coll = v.AddComponent<BoxCollider>();
            p._coll.enabled = false;
            Scene.Fill(p);
            p.dustFx.SetActive(false);
            p.smokeFx.SetActive(false);
        });
    }

    static GameObject Ore(GameObject cbt)
    {
        return Scene.Prefab("Field/Ore", o =>
        {
            o.tag = "Stuff";
            o.AddComponent<Animation>();
            o.AddComponent<ResultItemProcess>().questId = SearchQuest(10);
            Scene.HealthBar(o);
            StuffProcess s = o.AddComponent<StuffProcess>();
            s.health = s.maxHealth = 40;
            s.stone = s.silver = true;
            s.cbtPrefab = cbt;
            Scene.Fill(s);
        });
    }

    static GameObject Coal(GameObject cbt)
    {
        return Scene.Prefab("Field/Coal", o =>
        {
            o.tag = "Coal";
            o.AddComponent<BoxCollider>();
            o.AddComponent<ResultItemProcess>().questId = SearchQuest(11);
            Scene.HealthBar(o);
            CoalProcess c = o.AddComponent<CoalProcess>();
            c.health = c.maxHealth = 40;
            c.cbtPrefab = cbt;
            Scene.Fill(c);
            c.boomFx.SetActive(false);
        });
    }

    // ---- drops ----

    static GameObject Coin(string path, bool gold)
    {
        return Scene.Prefab(path, c =>
        {
            c.AddComponent<BoxCollider>();
            GetCoinProcess g = c.AddComponent<GetCoinProcess>();
            g.isGold = gold;
            g.isPoint = !gold;
            g.baseGold = 10;
            Scene.Fill(g);
        });
    }

    /// <summary>A material drop: the GetItemProcess flag of that name, counted for SearchQuest(9).</summary>
    static GameObject Item(string kind)
    {
        return Scene.Prefab("Field/Item_" + kind, i =>
        {
            i.AddComponent<BoxCollider>();
            i.AddComponent<ResultItemProcess>().questId = SearchQuest(9);
            GetItemProcess g = i.AddComponent<GetItemProcess>();
            typeof(GetItemProcess).GetField(kind).SetValue(g, true);
            Scene.Fill(g);
        });
    }
}

/// <summary>
/// The host's part of the field: the physics engine's trigger messages (each collider a box the
/// size of its object's scale on the ground) and the two lines the host shows.
/// </summary>
public class FieldHost : MonoBehaviour
{
    Text status, field;
    HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    void Awake()
    {
        status = Scene.Object("status", gameObject).AddComponent<Text>();
        field = Scene.Object("field", gameObject).AddComponent<Text>();
    }

    void LateUpdate()
    {
        touching = Deliver(touching);
        Show();
    }

    /// <summary>
    /// Sends the trigger messages of the colliders that came to touch, and of those that parted while
    /// both stayed on (one switched off or made inactive sends none, as in Unity); returns the pairs
    /// touching now. Two controllers send none: a CharacterController is never a trigger.
    /// </summary>
    internal static HashSet<(Collider, Collider)> Deliver(HashSet<(Collider, Collider)> touching)
    {
        Collider[] all = Scene.Live<Collider>().Where(On).ToArray();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < all.Length; i++)
            for (int j = i + 1; j < all.Length; j++)
                if (!(all[i] is CharacterController && all[j] is CharacterController) && Touch(all[i], all[j])) now.Add((all[i], all[j]));
        foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToArray())
        {
            Scene.Send(a.gameObject, "OnTriggerEnter", b);
            Scene.Send(b.gameObject, "OnTriggerEnter", a);
        }
        foreach (var (a, b) in touching.Where(p => !now.Contains(p) && On(p.Item1) && On(p.Item2)).ToArray())
        {
            Scene.Send(a.gameObject, "OnTriggerExit", b);
            Scene.Send(b.gameObject, "OnTriggerExit", a);
        }
        return now;
    }

    static bool On(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

    internal static bool Touch(Collider a, Collider b)
    {
        Vector3 d = a.transform.position - b.transform.position, s = a.transform.localScale + b.transform.localScale;
        return Math.Abs(d.x) * 2 < s.x && Math.Abs(d.z) * 2 < s.z;
    }

    void Show()
    {
        PlayerData p = PlayerData.Instance;
        GameObject robot = GameObject.FindWithTag("Player");
        if (robot == null) return;
        PlayerBase b = robot.GetComponent<PlayerBase>();
        EquipmentData.QuestList quest = DataManager.Instance.eData.QuestData[p.questLevel];
        status.text = string.Format(CultureInfo.InvariantCulture,
            "health {0}/{1}{2}  bombs {3}  bullets {4}  gauge {5:0.0}  kills {6}  traps {7}  stuff {8}  level {9} exp {10}  gold {11}  points {12}  quest {13} {14}/{15}",
            p.currentHealth, p.currentMaxHealth, b._isDie ? " dead" : "", p.currentBoomEx, p.currentBulletEx, 1 - b._coolDownTimer,
            p.monsterCountNum, p.trapCountNum, p.stuffPoint, p.playerLevel, p.currentExp, p.playerGold, p.playerPoint,
            quest.questId, p.questCount, quest.questCount);
        Vector3 at = robot.transform.position;
        var near = Host.Objects.Where(g => (g.transform.parent == null || g.tag == "QuestNpc") && g != robot && Vector3.Distance(g.transform.position, at) < 20 && What(g) != null)
            .OrderBy(g => Vector3.Distance(g.transform.position, at)).Select(g => g.name + " " + What(g) + "at " + Where(g.transform.position));
        field.text = "robot at " + Where(at) + "; " + string.Join("; ", near);
    }

    static string Where(Vector3 v)
    {
        return (Math.Round(v.x) + 0.0) + "," + (Math.Round(v.z) + 0.0);
    }

    // A monster's, trap's or node's health, or "" for a drop or a quest NPC; null for anything else.
    static string What(GameObject g)
    {
        foreach (MonoBehaviour c in g.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == g))
        {
            var health = c.GetType().GetField("health");
            if (health != null && c.GetType().GetField("maxHealth") != null)
            {
                Animation ani = g.GetComponentInChildren<Animation>();
                string clip = ani == null ? "" : Scene.Playing(ani);
                return "hp " + health.GetValue(c) + "/" + c.GetType().GetField("maxHealth").GetValue(c) + " " + (clip == "" ? "" : clip + " ");
            }
            if (c is GetCoinProcess || c is GetItemProcess || c is QuestFSM) return "";
        }
        return null;
    }
}
