// The battle lobby (scene 39, "BattleRobby") with PhotonInit and the robots, reached from the town
// (TownScene with its inventory) by Joseph's battle button, and BattleField with BattleManager, the
// HUDs, the waiting-phase bosses, Dondon and the drops, as the scenes hold them; the robot, boss,
// projectile and drop prefabs are handed in. A loader kept across loads builds each scene when the
// game loads it (and hands in the other client's robot once the room holds two), and prints when a
// panel's alpha shows or hides it. Words beside the town's: room:NAME (another player opens a room,
// the list shows it), join:NAME (a click on its row), arrive (a rival joins the room, as the server
// delivers it), rivalmove:X:Z[:STATE] (the rival robot's state as its client writes it: at X,Z,
// facing that way, in STATE, Run if none), rival:EVENT (an event of the rival robot's clip),
// rpc:NAME[:N] (an RPC the rival's client sends its robot), leave (the rival leaves),
// event:NAME:EVENT (an event of NAME's clip, e.g. event:Dondon:UpperEnd), move:X:Z (the joystick
// held that way for a second); an animation event's name goes to the objects whose clip sends it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class BattleScene
{
    public static PhotonPlayer rival;
    public static GameObject rivalRobot;
    static GameObject cbt, fx, coin, ruby;
    // Which clips send each animation event: the robots' (named after their states), the bosses' and Dondon's.
    static readonly Dictionary<string, string> Events = new Dictionary<string, string>
    {
        { "GetWeaponDamage", "Attack01 Attack02 Attack03" }, { "ShootBullet", "Shoot" }, { "AttackBDamageProcess", "Boom" },
        { "AttackSpinDamageProcess", "DashSpin" }, { "AttackSDamageProcess", "Special" },
        { "EnemySightProcessAttackSpeedBigBoomb", "Special" }, { "EnemySightProcessAttackSpeedOptionSpawn", "Special" },
        { "EnemySightProcessAttackHeavyBigBoomb", "Special" }, { "EnemySightProcessAttackHeavyJump", "Special" },
        { "EnemySightProcessAttackEliteDummyBoomb", "Special" }, { "EnemySightProcessAttackEliteMisiles", "Special" },
        { "EnemySightProcessAttackEliteSpin", "Special" },
        { "PlayerSightProcessAttack", "Attack01 Attack02" }, { "PlayerSightProcessGroundAttack", "Attack03" },
        { "EnemyDie", "NetDie" }, { "UpperEnd", "Airhit" },
    };

    public static void Build()
    {
        TownScene.Build();
        ItemsScene.Build();
        Prefabs();
        UnityEngine.Object.DontDestroyOnLoad(Scene.Object("SceneLoader").AddComponent<SceneLoader>());
        foreach (var e in Events) Scene.EventClips[e.Key] = e.Value;
        Scene.Words["room"] = name => rival = PhotonNetwork.SimulateRoom(name, 2, "Rival");
        Scene.Words["join"] = name => Scene.Live<NetRoomData>().First(r => r.roomName == name).GetComponent<Button>().onClick.Invoke();
        Scene.Words["arrive"] = _ => rival = PhotonNetwork.SimulatePlayerJoin("Rival");
        Scene.Words["leave"] = _ => PhotonNetwork.SimulatePlayerLeave(rival);
        Scene.Words["rivalmove"] = word =>
        {
            GameObject robot = RivalRobot;
            string[] parts = word.Split(':');
            Vector3 to = new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), 0, float.Parse(parts[1], CultureInfo.InvariantCulture));
            Vector3 way = to - robot.transform.position;
            AniState state = parts.Length > 2 ? (AniState)Enum.Parse(typeof(AniState), parts[2]) : AniState.Run;
            PhotonNetwork.SimulateSerialize(robot.GetComponent<PhotonView>(), to, way == Vector3.zero ? robot.transform.rotation : Quaternion.LookRotation(way), (int)state);
            Scene.Run(0.5f);
            bool plays = robot.GetComponent<Animation>().IsPlaying(state.ToString());
            Console.WriteLine(FormattableString.Invariant($"  Rival's robot: at ({robot.transform.position.x:0.#}, {robot.transform.position.z:0.#}), playing {(plays ? state.ToString() : "-")}"));
        };
        Scene.Words["rival"] = clipEvent => Scene.Event(clipEvent, RivalRobot);
        Scene.Words["event"] = word => Scene.Event(word.Split(':')[1], GameObject.Find(word.Split(':')[0]) ?? throw new ArgumentException("nothing named " + word.Split(':')[0]));
        Scene.Words["rpc"] = rpc => PhotonNetwork.SimulateRPC(RivalRobot.GetComponent<PhotonView>(), rpc.Split(':')[0],
            rpc.Split(':').Skip(1).Select(n => (object)int.Parse(n)).ToArray());
        Scene.Words["move"] = xz =>
        {
            NetPlayerBase me = Scene.Live<NetPlayerBase>().First(r => r.photonView.isMine);
            me._moveDir = new Vector3(float.Parse(xz.Split(':')[0], CultureInfo.InvariantCulture), 0, float.Parse(xz.Split(':')[1], CultureInfo.InvariantCulture));
            Scene.Run(1f);
            me._moveDir = Vector3.zero;
        };
    }

    static GameObject RivalRobot { get { return rivalRobot ? rivalRobot : throw new InvalidOperationException("no rival robot in the room"); } }

    static GameObject At(string name, float x, float z, GameObject parent = null, float turn = 0)
    {
        GameObject go = Scene.Object(name, parent);
        go.transform.localPosition = new Vector3(x, 0, z);
        go.transform.localRotation = Quaternion.Euler(0, turn, 0);
        return go;
    }

    public static GameObject Lobby()
    {
        Scene.Add<CharacterPanel>("CharacterPanel");
        Inventory inventory = Scene.Add<Inventory>("Inventory");
        PhotonInit init = Scene.Add<PhotonInit>("PhotonInit", set: p =>
        {
            p.roomItem = Scene.Prefab("RoomItem", g => { g.tag = "Room_Item"; g.AddComponent<Button>(); Scene.Fill(g.AddComponent<NetRoomData>()); });
            p.scrollContents = Scene.Object("RoomList");
            p.scrollContents.AddComponent<GridLayoutGroup>();
            // The equipment button opens PhotonInit's state window, which WindowClose closes: one window.
            p.stateWindow = Scene.Object("stateWindow", p.gameObject);
            p.pView = Scene.Add<PlayerStatusUIView>("PlayerStatusUIView", set: v => v.stateWindow = p.stateWindow);
            p.startPoint = Scene.Object("StartPoint").transform;
            p.robots = new[] { "Proto", "Speed", "Heavy", "Bomber" }.Select(n => Scene.Object(n, p.startPoint.gameObject)).ToArray();
        }, arrays: 18);
        // The state window holds the town's inventory and equipment slots.
        inventory.allSlots = ItemsScene.Slots(init.stateWindow);
        foreach (GameObject window in new[] { init.finishWindow, init.cuationWindow, init.stateWindow })
            window.SetActive(false);
        Scene.Sit(init, "EquipWindowOpen:equepButton WindowClose:stateWindow OnClickCreateRoom:stateRoot OnClickJoinRandomRoom:stateRoot OnClickExit:stateRoot ResultWindowClose:finishWindow");
        for (int i = 0; i < init.robots.Length; i++)
            init.robots[i].SetActive(i == PlayerData.Instance.robotSelect);
        init.robots[PlayerData.Instance.robotSelect].tag = "Player";
        init.robots[PlayerData.Instance.robotSelect].AddComponent<PlayerBase>();
        return init.gameObject;
    }

    public static GameObject Field()
    {
        foreach (string equipped in new[] { PlayerPrefs.GetString("netWeaponName"), PlayerPrefs.GetString("netCannonName") })
            Scene.Prefab("Equipments/" + equipped);
        BattleSoundManager sound = Scene.Add<BattleSoundManager>("BGMManager", set: s => s._aSource = s.gameObject.AddComponent<AudioSource>(), arrays: 3);
        CanvasGroup board = Scene.Object("StateWindow_Root").AddComponent<CanvasGroup>();
        foreach (string side in new[] { "My", "Other" })
        {
            foreach (string label in new[] { "Link_{0}HealthText", "Link_{0}Name", "Link_{0}BoombEx", "Link_{0}BulletEx", "Link_{0}LevelText" })
                Scene.Add<Text>(string.Format(label, side), board.gameObject);
            Scene.Add<Image>("Health_" + side + "Guage", board.gameObject);
            Scene.Add<Image>("Dash_" + side + "Gauge", board.gameObject);
        }
        GameObject result = Scene.Object("Result_Window");
        result.AddComponent<CanvasGroup>();
        Scene.Add<Text>("Link_resultText", result);
        GameObject exit = Scene.Object("Exit_Button");
        Scene.Sit("OnClickExitRoom", exit);
        // The robot's buttons sit on the battle HUD, which the game never hides.
        GameObject hud = Scene.Object("Buttons");
        foreach (string button in new[] { "AttackButton", "ShootButton", "BoomButton", "SpinButton", "DashButton", "DefenceButton", "SpecialButton" })
            Scene.Sit(button, hud);
        Scene.Add<NetEndGameProcess>("NetEndGameProcess").endGameWindow.SetActive(false);
        NetMonsterView state = Scene.Add<NetMonsterView>("State_Root", tag: "State_Root");
        state.dieWindow.SetActive(false);
        Scene.Object("CameraRoot");
        Scene.Object("CameraRotate").AddComponent<Animation>();
        Scene.Object("BulletTarget", tag: "BulletTarget");
        for (int i = 1; i <= 4; i++)
            At("EscapePos0" + i, i % 2 * 30 - 15, i / 3 * 30 - 15);
        Transform spawn1 = At("SpanPoint01", 0, 0).transform, spawn2 = At("SpanPoint02", 0, 3, null, 180).transform;
        NetItemPickUpProcess pickup = Scene.Add<NetItemPickUpProcess>("ItemCanvas", tag: "Canvas", arrays: 2);
        pickup.getItemWindowPrefab.SetActive(false);
        NetMonsterManager manager = Scene.Add<NetMonsterManager>("NetBossMansterManager", set: m =>
        {
            // The bosses appear and drop 6 units in front of the player, each drop on its own spot.
            m.transform.position = new Vector3(0, 0, 6);
            m.itemPos = Enumerable.Range(0, 20).Select(i => At("ItemPos" + i, i % 5 * 2 - 4, i / 5 * 2, m.gameObject).transform).ToArray();
            m.bossMonsters = new[] { Boss("Golem", 200), Boss("Crab", 201) };
            m.baseMonsterNum = m.monsterSelectNum = 2;
            m.bSounManager = sound;
            m.respawnFx = fx;
            m.monsterItems = Enumerable.Repeat(Item("Horn", i => i.horn = true), 14).ToArray();
            m.commonItems = new[] { Item("Bone", i => i.bone = true) };
            m.coinItems = new[] { coin };
            m.gemItems = Enumerable.Repeat(ruby, 4).ToArray();
        }, arrays: 20);
        GameObject dondonRoot = Scene.Object("DondonRoot");
        Transform[] path = Enumerable.Range(0, 10).Select(i => At("DondonPath" + i, 10 + i % 2 * 4, i * 2, dondonRoot).transform).ToArray();
        Scene.Add<NetDondonProcess>("Dondon", dondonRoot, set: d =>
        {
            d.gameObject.AddComponent<AudioSource>();
            d.gameObject.AddComponent<Animation>();
            d.gameObject.AddComponent<NavMeshAgent>();
            Scene.HealthBar(d.gameObject);
            d.pathPos = path;
            d.dondonRoot = dondonRoot;
            d.coinPrefab = coin;
            d.rubbyPrefab = ruby;
            d.cbtPrefab = cbt;
            d.health = d.maxHealth = 100;
            d.nameNumber = 202;
        });
        return Scene.Add<BattleManager>("BattleManager", set: b =>
        {
            b.stateWindow = state.gameObject;
            b.monsterCountWindow = manager.monsterCountWindow;
            b.monsterManager = manager.gameObject;
            b.SpawnPos01 = spawn1;
            b.SpawnPos02 = spawn2;
            b.exitButton = exit;
            b.resultWindow = result;
            b.Cgroup = board;
            b.bSounManager = sound;
        }, arrays: 3).gameObject;
    }

    /// <summary>The other client's robot, as the server hands it in once the room holds two, with the buffered RPCs its Start sent.</summary>
    public static void Rival()
    {
        Transform at = GameObject.Find(PhotonNetwork.isMasterClient ? "SpanPoint02" : "SpanPoint01").transform;
        rivalRobot = PhotonNetwork.SimulateInstantiate(rival, "NetworkSpeed", at.position, at.rotation);
        PhotonView view = rivalRobot.GetComponent<PhotonView>();
        foreach (object[] rpc in new[]
        {
            new object[] { "AddPlayerName", rival.name }, new object[] { "AddownerId", rival.ID }, new object[] { "AddLevel", 3 },
            new object[] { "AddMaxHealth", 2000 }, new object[] { "AddTotalAttack", 150 }, new object[] { "AddCurrentDefence", 20 },
            new object[] { "HealthInit", 1 }, new object[] { "OtherName", rival.name }, new object[] { "OtherHealth", 2000 },
            new object[] { "SendLevel", 3 }, new object[] { "SendBoomEx", 5 }, new object[] { "SendBulletEx", 5 },
        })
            PhotonNetwork.SimulateRPC(view, (string)rpc[0], rpc[1]);
    }

    static void Prefabs()
    {
        cbt = Scene.Cbt("HudText");
        fx = Scene.Prefab("Fx");
        coin = Item("Coin", i => i.coin = true);
        ruby = Item("Ruby", i => i.ruby = true);
        GameObject misile = Projectile<NetHeavyMisile>("Misile", null);
        GameObject bullet = Projectile<NetBulletMove>("Bullet", b => b.gameObject.AddComponent<SphereCollider>());
        Robot("NetworkProto", g => null);
        Robot("NetworkSpeed", g => new[] { Projectile<NetSpeedRobotBullet>("SpeedBullet", null), Projectile<NetSpeedOpteon>("Opteon", o => o.bullet = misile) });
        Robot("NetworkHeavy", g => new[] { misile, fx, fx, At("MisilePos", 0, 1, g) });
        Robot("NetworkBomber", g => new[] { fx, Projectile<NetEliteMisilsProcess>("EliteMisils", e => e.bullet = misile, 5),
            Projectile<NetEliteBoom>("EliteBoom", e => e._ani = e.gameObject.AddComponent<Animation>()), fx, At("BoomPos", 0, 1, g) });

        void Robot(string name, Func<GameObject, GameObject[]> booms) => Scene.Prefab(name, g =>
        {
            g.tag = "Player";
            g.AddComponent<PhotonView>();
            g.AddComponent<BoxCollider>();
            Scene.Object("NetHudCanvas", g);
            NetPlayerBase b = g.AddComponent<NetPlayerBase>();
            b._ani = g.AddComponent<Animation>();
            b._aSource = g.AddComponent<AudioSource>();
            b.robotBooms = booms(g);
            b._bulletPrefabs = Enumerable.Repeat(bullet, 4).ToArray();
            b._coolDown = 3;
            b._attackDistance = 8;
            b._bigAttackDistance = 8;
            b._spinDistance = 6;
            Scene.Fill(b);
            b.optionRobot = null;
            b.weaponTrail.AddComponent<Xft.XWeaponTrail>();
            b._attackPos.localPosition = new Vector3(0, 0, 1.5f);
            foreach (GameObject part in new[] { b._bigBoomb, b._dashFx, b._dieFx, b._shieldRoot })
                part.SetActive(false);
            NetPlayerData d = g.AddComponent<NetPlayerData>();
            d.cbtPrefab = cbt;
            Scene.Fill(d, 4);
            Scene.Fill(g.AddComponent<WeaponManager>(), 7);
            g.GetComponent<PhotonView>().ObservedComponents.Add(g.AddComponent<PlayerNetworkMover>());
        });
    }

    static GameObject Projectile<T>(string name, Action<T> set, int arrays = 12) where T : Component => Scene.Prefab("Projectiles/" + name, g =>
    {
        g.AddComponent<AudioSource>();
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        Scene.Fill(c, arrays);
    });

    static GameObject Item(string name, Action<NetItemProcess> flag) => Scene.Prefab("Items/" + name, g =>
    {
        g.AddComponent<BoxCollider>();
        NetItemProcess item = g.AddComponent<NetItemProcess>();
        flag(item);
        Scene.Fill(item);
    });

    static GameObject Boss(string name, int nameRow) => Scene.Prefab("Bosses/" + name, g =>
    {
        g.tag = "Monster";
        foreach (Type part in new[] { typeof(AudioSource), typeof(NavMeshAgent), typeof(Animation), typeof(CharacterController) })
            g.AddComponent(part);
        GameObject canvas = Scene.HealthBar(g).transform.parent.parent.gameObject;
        Scene.Add<Text>("Link_LevelText", canvas);
        At("AttackPos", 0, 1, g);
        GameObject patrol = At("PatrolPos01", 0, 4, g), shots = At("LongAttackPos01", 0, 2, g);
        At("PatrolPos02", 4, 0, patrol);
        At("PatrolPos03", -4, 0, patrol);
        for (int i = 2; i <= 5; i++)
            At("LongAttackPos0" + i, i - 3.5f, 0, shots);
        NetBossProcess boss = g.AddComponent<NetBossProcess>();
        boss.attack01 = "Attack01";
        boss.attack02 = "Attack02";
        boss.attack03 = "Attack03";
        boss.attackDist = 5;
        boss.monsterNumber = nameRow;
        boss.cbtPrefab = cbt;
        boss.longDamageFxPrefab = Projectile<NetEnemyBossBullet>("BossShot", null);
        Scene.Fill(boss, 4);
    });
}

/// <summary>
/// The host's scene loading: builds the battle scene the game loads, hands in the other client's
/// robot once the room holds two and the message queue runs, delivers the trigger messages of
/// colliders that come to touch (a bullet reaching a robot), and prints when a panel's alpha shows
/// or hides it.
/// </summary>
class SceneLoader : MonoBehaviour
{
    /// <summary>An object of the scene built last; a scene load takes it away.</summary>
    public GameObject built;
    readonly Dictionary<CanvasGroup, bool> shown = new Dictionary<CanvasGroup, bool>();
    HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    void Update()
    {
        if (built)
            return;
        UnityEngine.SceneManagement.Scene active = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        built = active.name == "BattleField" ? BattleScene.Field() : active.name == "BattleRobby" ? BattleScene.Lobby() : Scene.Object("scene " + active.name);
    }

    void LateUpdate()
    {
        if (built && built.name == "BattleManager" && BattleScene.rival != null && !BattleScene.rivalRobot && PhotonNetwork.room != null
            && PhotonNetwork.room.playerCount == 2 && PhotonNetwork.isMessageQueueRunning)
            BattleScene.Rival();
        touching = FieldHost.Deliver(touching);
        foreach (CanvasGroup group in Scene.Live<CanvasGroup>())
        {
            bool visible = group.alpha > 0;
            if (shown.TryGetValue(group, out bool was) && was == visible)
                continue;
            if (shown.ContainsKey(group) || !visible)
                Console.WriteLine($"  {(visible ? "shown" : "hidden")}: {group.name}");
            shown[group] = visible;
        }
    }
}
