// The accepted quest's objects in a field, and the tutorial field. A field's QuestGenerator holds a
// quest prefab for each quest level of its range (QuestData has placeholder rows, so the levels
// take the kinds below five at a time: 0-4 the search NPC, 5-9 protect, 10-14 escort, 15-19 carry,
// 20-24 the pig, 25-29 the long defence, 30-34 the camps, 35-39 the castle, 40-44 the centipede,
// 45-49 Dondon, then again from the search NPC; each counts for its level's questId, the search
// NPC's by the field's kills and pickups, FieldScene.SearchQuest) and places the
// accepted one; the quest NPC's dialog is the QuestAdjudge on the "Canvas". Words: "arrive:NAME"
// pushes the carried box NAME that the robot touches into its quest's area (the escorted NPC and the
// pig walk there by themselves, and the host's touches deliver them); the
// tutorial takes the field robot's words (FieldScene.RobotWords) and "swap:FROM:TO", and "steps"
// prints TutorialManager's flags. The quest objects' and the tutorial's clip events go by the clip
// table, as the field's do.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class QuestScene
{
    static readonly Func<string, GameObject>[] Kinds = { Search, Protect, Escort, Carry, Pig, Defence, Camps, Castle, Centipede, Dondon };
    // The first quest level each field serves (QuestGenerator.Start), and the end of the last.
    static readonly int[] FirstLevel = { 0, 43, 94, 160, 200 };

    // The parts the quest objects share: the damage number, an effect, a coin and a field monster.
    static GameObject cbt, fx, coin, monster;

    /// <summary>The quest objects of field N (1 forest, 2 winter, 3 desert, 4 volcano).</summary>
    public static QuestGenerator Build(int field)
    {
        Base();
        GameObject canvas = GameObject.FindWithTag("Canvas");
        if (canvas.GetComponent<QuestAdjudge>() == null)
        {
            QuestAdjudge q = canvas.AddComponent<QuestAdjudge>();
            q.joystick = GameObject.Find("Joystick");
            Scene.Fill(q);
            Scene.Sit(q, "QuestionButton:questionButton AnswerButton:answerButton defanceButton:defenceButton NormalFinishButton:normalFinishButton QuestXButton:dialogWindow");
        }
        // The centipede's body plays the clips whose events fire its stones and tail and end it.
        Scene.EventClips["StoneBulletShoot"] = "Attack";
        Scene.EventClips["centiTailAttack"] = "Attack02";
        Scene.EventClips["CentiDieprcess"] = "Die";
        Scene.EventClips["EnemySightProcessAttack"] = "centiTailAni";
        // The push that physics would do: the carried box that the robot touches slides into its area.
        Scene.Words["arrive"] = name =>
        {
            GameObject box = GameObject.Find(name);
            if (box == null || box.GetComponent<Rigidbody>() == null || !FieldHost.Touch(Scene.PlayerCollider(), box.GetComponent<Collider>()))
                Console.WriteLine($"  arrive:{name}: the robot touches no box of that name, nothing happens");
            else box.transform.position = Scene.Live<QuestArrivePoint>().First().transform.position;
        };
        GameObject at = Scene.Object("QuestGenerator");
        QuestGenerator g = at.AddComponent<QuestGenerator>();
        g.isForest = field == 1;
        g.isWinter = field == 2;
        g.isDesert = field == 3;
        g.isVolcano = field == 4;
        g.questPrefabs = new GameObject[200];
        for (int level = FirstLevel[field - 1]; level < FirstLevel[field]; level++)
            g.questPrefabs[level] = Kinds[level / 5 % Kinds.Length]("q" + level);
        g.questPos = new[] { Scene.Object("QuestPos", at).transform };
        g.questPos[0].position = new Vector3(18, 0, 18);
        return g;
    }

    /// <summary>The field's objects the quest scripts look up, where the field has not built them.</summary>
    public static void Base()
    {
        if (cbt == null)
        {
            cbt = Scene.Cbt("Quest/CBT");
            fx = Scene.Prefab("Quest/Fx");
            coin = Scene.Prefab("Quest/Coin", c =>
            {
                c.AddComponent<SphereCollider>();
                GetCoinProcess g = c.AddComponent<GetCoinProcess>();
                g.isGold = true;
                g.baseGold = 10;
                g.pickItemFxPrefab = fx;
            });
            monster = Monster();
        }
        if (CharacterPanel.Instance == null) Scene.Add<CharacterPanel>("CharacterPanel");
        if (GameObject.FindWithTag("Player") == null)
        {
            // The field's robot, its words and the clip table its and the monsters' events go by.
            FieldScene.RobotWords();
            GameObject robot = Scene.Object("Player", null, "Player");
            robot.AddComponent<CharacterController>();
            Scene.Object("BulletTarget", robot, "BulletTarget");
            PlayerBase pBase = robot.AddComponent<PlayerBase>();
            pBase._ani = robot.AddComponent<Animation>();
            pBase._bulletPrefab = FieldScene.Bullet();
            pBase._bigBoomFxPrefab = FieldScene.Bomb();
            // Its blows land ahead of it, as the field robot's do.
            pBase._attackPos = Scene.Object("AttackPos", robot).transform;
            pBase._attackPos.localPosition = new Vector3(0, 0, 1.5f);
            Scene.Fill(pBase);
        }
        if (GameObject.FindWithTag("Canvas") == null)
        {
            PlayerStatusUIView view = Scene.Add<PlayerStatusUIView>("Canvas", tag: "Canvas", arrays: 4);
            foreach (GameObject w in new[] { view.levelUpFx, view.getItemWindow, view.stateWindow, view.questFailureWindow }) w.SetActive(false);
        }
        if (GameObject.Find("SceneManager") == null) Scene.Add<MonsterItemGenerator>("SceneManager");
        // The camera rig: the bombs shake CameraRotate, the bosses turn BossCamRotate.
        if (GameObject.Find("CameraRotate") == null) Scene.Object("BossCamRotate", Scene.Object("CameraRotate")).transform.parent.gameObject.AddComponent<Animation>();
        if (GameObject.Find("TelePortBaseRoot") == null)
        {
            // The field's teleport base, asleep and away from the robot: the quest objects and monsters only read its trigger and isEnter.
            GameObject tp = Scene.At(Scene.Object("TelePortBaseRoot"), 0, -30);
            tp.SetActive(false);
            tp.AddComponent<SphereCollider>();
            TeleportBase tBase = tp.AddComponent<TeleportBase>();
            Scene.Fill(tBase, 4);
            tBase.enabled = false;
            tp.SetActive(true);
        }
        for (int i = 1; i <= 4; i++)
            if (GameObject.Find("EscapePos0" + i) == null) Scene.Object("EscapePos0" + i).transform.position = new Vector3(i * 10, 0, -10);
    }

    // ---- the quest kinds ----

    static GameObject Search(string questId) { return Npc("Search", questId, (fsm, root) => fsm.isSearch = true); }
    static GameObject Protect(string questId) { return Npc("Protect", questId, (fsm, root) => fsm.isProtect = true); }
    static GameObject Escort(string questId) { return Npc("Escort", questId, (fsm, root) => { fsm.isEscort = fsm.isStand = true; Arrive(fsm, root); }); }
    static GameObject Carry(string questId) { return Npc("Carry", questId, (fsm, root) => CarryObject(fsm, root, Box())); }
    static GameObject Pig(string questId) { return Npc("Pig", questId, (fsm, root) => CarryObject(fsm, root, QuestPig())); }

    /// <summary>
    /// The quest NPC (tagged "QuestNpc", under the quest's root, which the answer removes) with its
    /// eight waypoints and the monsters of the protect and escort quests.
    /// </summary>
    static GameObject Npc(string kind, string questId, Action<QuestFSM, GameObject> type)
    {
        return Scene.Prefab("Quest/" + kind, root =>
        {
            GameObject npc = Scene.Object("QuestNpc", root, "QuestNpc");
            npc.transform.localScale = new Vector3(3, 1, 3);
            npc.AddComponent<CharacterController>();
            npc.AddComponent<SphereCollider>();
            npc.AddComponent<ResultItemProcess>().questId = questId;
            QuestFSM fsm = npc.AddComponent<QuestFSM>();
            fsm.ID = "토마스";
            fsm.moveSpeed = 3;
            fsm.turnSpeed = 360;
            fsm.isQuestion = true;
            fsm.questitonNumber = 270;
            fsm.answerNumber = 271;
            fsm.finalmentNumber = 272;
            fsm.questMark = Scene.Object("QuestMark", npc);
            fsm.wayPoint = Scene.Object("WayPoints", root).transform;
            for (int i = 0; i < 8; i++) Scene.Object("WayPoint" + i, fsm.wayPoint.gameObject).transform.position = new Vector3(i * 4, 0, 10);
            QuestSpawnMonster spawn = npc.AddComponent<QuestSpawnMonster>();
            spawn.monsterPrefab = monster;
            spawn.spawnPos = new[] { Scene.Object("SpawnPos", root).transform };
            spawn.spawnPos[0].position = new Vector3(0, 0, -12);
            spawn.maxTime = 5;
            type(fsm, root);
        });
    }

    /// <summary>The arrive point, at the end of the NPC's waypoints: only the escort, carry and pig quests have one.</summary>
    static GameObject Arrive(QuestFSM fsm, GameObject root)
    {
        GameObject arrive = Scene.Object("ArrivePoint", root);
        arrive.transform.position = new Vector3(28, 0, 10);
        arrive.transform.localScale = new Vector3(4, 1, 4);
        arrive.AddComponent<SphereCollider>();
        QuestArrivePoint point = arrive.AddComponent<QuestArrivePoint>();
        point.qFsm = fsm;
        point.qSpawnMonster = fsm.GetComponent<QuestSpawnMonster>();
        return arrive;
    }

    /// <summary>The carry quest: the object to bring is placed when the quest starts, and its area opens.</summary>
    static void CarryObject(QuestFSM fsm, GameObject root, GameObject carried)
    {
        fsm.isCarry = true;
        QuestCarryObject carry = fsm.gameObject.AddComponent<QuestCarryObject>();
        carry.CarryObject = carried;
        carry.objectPos = new[] { Scene.Object("ObjectPos", root).transform };
        carry.objectPos[0].position = new Vector3(5, 0, 5);
        carry.arriveArea = Arrive(fsm, root);
        carry.arriveArea.SetActive(false);
        // Off the NPC's waypoints: only the brought object reaches it.
        carry.arriveArea.transform.position = new Vector3(20, 0, -10);
    }

    /// <summary>A box the player pushes: tagged "QuestNpc", so its arrive point takes it.</summary>
    static GameObject Box()
    {
        return Scene.Prefab("Quest/Box", box =>
        {
            box.tag = "QuestNpc";
            box.AddComponent<BoxCollider>();
            box.AddComponent<Rigidbody>();
        });
    }

    /// <summary>The pig that walks after the player, tagged "QuestNpc" as the box.</summary>
    static GameObject QuestPig()
    {
        return Scene.Prefab("Quest/QuestPig", pig =>
        {
            pig.tag = "QuestNpc";
            pig.AddComponent<SphereCollider>();
            pig.AddComponent<Animation>();
            pig.AddComponent<CharacterController>();
            QuestCarryPigProcess p = pig.AddComponent<QuestCarryPigProcess>();
            p.speed = 4;
            p.traceDist = 15;
            p.stopDist = 2;
        });
    }

    /// <summary>The long defence: "Defence" with its dialog trigger, door and waves, and the wall its monsters strike.</summary>
    static GameObject Defence(string questId)
    {
        return Scene.Prefab("Quest/Defence", d =>
        {
            d.tag = "Defence";
            d.transform.localScale = new Vector3(8, 1, 8);
            d.AddComponent<SphereCollider>();
            d.AddComponent<ResultItemProcess>().questId = questId;
            Scene.HealthBar(d);
            QuestLongDefence q = d.AddComponent<QuestLongDefence>();
            q.health = q.maxHealth = 1000;
            q.finishMonsterCount = 3;
            q.attackDivi = 10;
            q.healthMulti = 1;
            q.monsterTypeA = q.monsterTypeB = monster;
            q.cbtPrefab = cbt;
            q.pickItemFxPrefab = fx;
            q.spawnPoint = Enumerable.Range(0, 3).Select(i => Scene.At(Scene.Object("SpawnPoint" + i, d), i * 6 - 6, 15).transform).ToArray();
            q.door = Scene.Object("Door", d);
            q.door.SetActive(false);
            q.searchPointPrap = Scene.Object("SearchPoint", d);
            Scene.Object("DefenceWall", d, "QuestNpc").AddComponent<QuestDefenceHit>();
        });
    }

    /// <summary>The camps: three camps the bombs destroy, two monsters beside them.</summary>
    static GameObject Camps(string questId)
    {
        GameObject camp = Scene.Prefab("Quest/Camp", c =>
        {
            c.tag = "Stuff";
            c.AddComponent<ResultItemProcess>().questId = questId;
            Scene.HealthBar(c);
            QuestCampProcess p = c.AddComponent<QuestCampProcess>();
            p.cbtPrefab = cbt;
            p.pickItemFxPrefab = fx;
            p.uiText = Scene.Object("uiText", c).AddComponent<Text>();
        });
        return Scene.Prefab("Quest/Camps", root =>
        {
            QuestCampGenerater g = root.AddComponent<QuestCampGenerater>();
            g.attackDivi = 10;
            g.healthMulti = 1;
            g.expPer = 20;
            g.campPrap = camp;
            g.campPos = Enumerable.Range(0, 3).Select(i => Scene.At(Scene.Object("CampPos" + i, root), i * 8 - 8, 0).transform).ToArray();
            g.monsterPraps = new[] { monster };
            g.monsterPos = Enumerable.Range(0, 2).Select(i => Scene.At(Scene.Object("MonsterPos" + i, root), i * 8 - 4, 6).transform).ToArray();
        });
    }

    /// <summary>The castle: it sends monsters while the player stands at it, and takes the player's hits.</summary>
    static GameObject Castle(string questId)
    {
        return Scene.Prefab("Quest/Castle", c =>
        {
            c.tag = "Monster";
            c.transform.localScale = new Vector3(10, 1, 10);
            c.AddComponent<SphereCollider>();
            c.AddComponent<ResultItemProcess>().questId = questId;
            QuestCastleProcess q = c.AddComponent<QuestCastleProcess>();
            q.root = c;
            q.cbtPrefab = cbt;
            q.dieFxPrefab = fx;
            q.healthBar = Scene.HealthBar(c);
            q.attackDivi = 10;
            q.healthMulti = 1;
            q.maxTime = 5;
            q.monsterTypeA = q.monsterTypeB = monster;
            q.spawnPos = Enumerable.Range(0, 4).Select(i => Scene.At(Scene.Object("SpawnPos" + i, c), i * 4 - 6, -8).transform).ToArray();
        });
    }

    /// <summary>The centipede boss: its body shoots stones and strikes with its tail by animation events.</summary>
    static GameObject Centipede(string questId)
    {
        GameObject stone = Scene.Prefab("Quest/CentiStone", s =>
        {
            s.AddComponent<SphereCollider>();
            EnemyBossBullet b = s.AddComponent<EnemyBossBullet>();
            b.attackPerDivi = 10;
            b.BulletHitTypeFx = fx;
        });
        GameObject tail = Scene.Prefab("Quest/CentiTailRoot", root =>
        {
            GameObject t = Scene.Object("CentiTail", root);
            t.AddComponent<AudioSource>();
            t.AddComponent<Animation>();
            CentiTail c = t.AddComponent<CentiTail>();
            c.root = root;
            c.dustFx = Scene.Object("DustFx", t);
            c.dustBoomFx = Scene.Object("DustBoomFx", t);
            c.dustFx.SetActive(false);
            c.dustBoomFx.SetActive(false);
            c.hitGroundFx = fx;
        });
        return Scene.Prefab("Quest/Centipede", boss =>
        {
            boss.tag = "Monster";
            boss.AddComponent<AudioSource>();
            boss.AddComponent<ResultItemProcess>().questId = questId;
            Scene.HealthBar(boss);
            QuestCentipede q = boss.AddComponent<QuestCentipede>();
            q.aClips = new[] { new AudioClip { name = "CentiAttack" }, new AudioClip { name = "CentiDie" } };
            q.cbtPrefab = cbt;
            q.dieFxPrefab = fx;
            q.coinPrefab = coin;
            q.resultExp = 100;
            q._attackDistance = 6;
            q._camChangeDistance = 15;
            q.itemName = Scene.Object("itemName", boss).AddComponent<Text>();
            // The body plays the clips, whose events reach its CentiBulletShoot.
            GameObject body = Scene.Object("CentiBody", boss);
            body.AddComponent<Animation>();
            body.AddComponent<AudioSource>();
            CentiBulletShoot shoot = body.AddComponent<CentiBulletShoot>();
            shoot.stoneBulletPrefab = stone;
            shoot.cintiTailRoot = tail;
            shoot.stonePos = Scene.Object("StonePos", body).transform;
        });
    }

    /// <summary>Dondon: it runs along ten path points once the player comes in sight; touching it ends the quest.</summary>
    static GameObject Dondon(string questId)
    {
        return Scene.Prefab("Quest/DondonRoot", root =>
        {
            GameObject d = Scene.Object("Dondon", root);
            d.AddComponent<SphereCollider>();
            d.AddComponent<Animation>();
            d.AddComponent<NavMeshAgent>();
            d.AddComponent<ResultItemProcess>().questId = questId;
            QuestDondonGetWay q = d.AddComponent<QuestDondonGetWay>();
            q.root = root;
            q.questEndFxPrefab = fx;
            q.dashFx = Scene.Object("DashFx", d);
            q.eyesightDistance = 10;
            q.maxTime = 1;
            q.pathPos = Enumerable.Range(0, 10).Select(i => Scene.At(Scene.Object("PathPos" + i, root), i * 6, 10).transform).ToArray();
        });
    }

    // ---- the parts the quest objects share ----

    /// <summary>A field monster (EnemyAIProcess) with the children it looks up; it counts for no quest of its own.</summary>
    static GameObject Monster()
    {
        return Scene.Prefab("Quest/Monster", m =>
        {
            m.tag = "Monster";
            m.AddComponent<AudioSource>();
            m.AddComponent<CharacterController>();
            m.AddComponent<Animation>();
            m.AddComponent<NavMeshAgent>();
            m.AddComponent<ResultItemProcess>();
            foreach (string part in new[] { "PlayerHitFx", "SturnFx", "SpeedDownFx" }) Scene.Object(part, m);
            // Its strikes land ahead of its body, as a field monster's do.
            Scene.Object("AttackPos", m).transform.localPosition = new Vector3(0, 0, 2);
            Scene.Object("Link_LevelText", Scene.HealthBar(m).transform.parent.parent.gameObject).AddComponent<Text>();
            GameObject patrol = Scene.Object("PatrolPos01", m);
            Scene.Object("PatrolPos02", patrol).transform.localPosition = new Vector3(4, 0, 0);
            Scene.Object("PatrolPos03", patrol).transform.localPosition = new Vector3(0, 0, 4);
            EnemyAIProcess e = m.AddComponent<EnemyAIProcess>();
            e.aClip = new[] { new AudioClip { name = "Attack" }, new AudioClip { name = "Die" } };
            e.monsterNumber = 250;
            e.cbtPrefab = cbt;
            e.dieFxPrefab = e.downFxPrefab = fx;
            e.coinPrefab = e.pointPrefab = coin;
            e.monsterSpeed = 3.5f;
            e.attackDist = 4.5f;
            e.resultExp = 20;
        });
    }

    // ---- the tutorial ----

    /// <summary>
    /// The tutorial field: TutorialManager, the move point, the bomb and cannon targets
    /// (LongAttackTarget), the melee, cannon, big-bomb and spin monsters (TutorialMonster) around
    /// the robot's start within its reach, the tutorial weapon and cannon, the state window's bag
    /// and equipment slots they are picked up into, and the host's trigger messages (FieldHost).
    /// </summary>
    public static void BuildTutorial()
    {
        Base();
        Scene.Words["swap"] = ItemsScene.Swap;
        // A broken target's clip reports its step.
        Scene.EventClips["ResultProcess"] = "ItemAni_Tutorial";
        GameObject canvas = GameObject.FindWithTag("Canvas"), state = Scene.Object("CharacterStateWindow_Root", canvas);
        canvas.GetComponent<PlayerStatusUIView>().stateWindow = state;
        Scene.Add<Inventory>("Inventory", state).allSlots = ItemsScene.Slots(state);
        Scene.Object("FieldHost", canvas).AddComponent<FieldHost>();
        // The base wakes as a field's does: its Start loads the player's state (the robot's speed,
        // the stock) and closes the state window, which the HUD's state button opens.
        Scene.Object("battleKebinMesh", GameObject.FindWithTag("Player"));
        Scene.Object("TeleportWindow_Root", canvas);
        Scene.Object("Joystick", canvas);
        GameObject.Find("TelePortBaseRoot").GetComponent<TeleportBase>().enabled = true;
        Scene.Sit("StateWindowOpen", canvas);
        TutorialManager t = Scene.Object("TutorialManager").AddComponent<TutorialManager>();
        Scene.Words["steps"] = _ => Console.WriteLine("  steps: " + string.Join(", ", typeof(TutorialManager).GetFields().Select(f => f.Name + " " + f.GetValue(t))));
        MovePoint move = Scene.At(Scene.Object("MovePoint"), 0, 10).AddComponent<MovePoint>();
        move.gameObject.AddComponent<SphereCollider>();
        move.delfx = fx;
        // Three bomb acts (six bombs) break the bomb target, four shots the cannon's.
        Target("BoomTarget", "Stuff", 60, t, -10).isBoomAttackTarget = true;
        Target("LongAttackTarget", "Monster", 100, t, 10).islongAttackTarget = true;
        TutorialTarget("MeleeTarget", -2.2f, 0).isMeleeTarget = true;
        TutorialTarget("CannonTarget", 2.2f, 0).isCannonTarget = true;
        TutorialTarget("BigBoomTarget", 0, 2.2f).isBigboomTarget = true;
        TutorialTarget("SpinTarget", 0, -2.2f).isBigSpinTarget = true;
        TutorialWeapon weapon = Drop("TutorialWeapon", -3).AddComponent<TutorialWeapon>();
        weapon.pSystem = weapon.GetComponent<ParticleSystem>();
        weapon.item = weapon.GetComponent<Item>();
        TutorialCannon cannon = Drop("TutorialCannon", 3).AddComponent<TutorialCannon>();
        cannon.pSystem = cannon.GetComponent<ParticleSystem>();
        cannon.item = cannon.GetComponent<Item>();
    }

    /// <summary>A target of the bombs ("Stuff") or the cannon's bullets ("Monster"): its body, health, its bar and the clip it plays when it breaks.</summary>
    static LongAttackTarget Target(string name, string tag, int health, TutorialManager t, float x)
    {
        GameObject go = Scene.At(Scene.Object(name, null, tag), x, 20);
        go.AddComponent<BoxCollider>();
        go.AddComponent<AudioSource>();
        go.AddComponent<Animation>();
        Scene.HealthBar(go);
        LongAttackTarget target = go.AddComponent<LongAttackTarget>();
        target.health = target.maxHealth = health;
        target.tManager = t;
        target.cbtPrefab = cbt;
        Scene.Fill(target);
        return target;
    }

    /// <summary>A training monster with the children it looks up.</summary>
    static TutorialMonster TutorialTarget(string name, float x, float z)
    {
        GameObject m = Scene.At(Scene.Object(name, null, "Monster"), x, z);
        m.AddComponent<CharacterController>();
        m.AddComponent<Animation>();
        m.AddComponent<NavMeshAgent>();
        foreach (string part in new[] { "PlayerHitFx", "SturnFx", "SpeedDownFx" }) Scene.Object(part, m);
        Scene.HealthBar(m);
        GameObject patrol = Scene.Object("PatrolPos01", m);
        Scene.Object("PatrolPos02", patrol).transform.localPosition = new Vector3(3, 0, 0);
        Scene.Object("PatrolPos03", patrol).transform.localPosition = new Vector3(-3, 0, 0);
        TutorialMonster monster = m.AddComponent<TutorialMonster>();
        monster.monsterSpeed = 3.5f;
        monster.attackDist = 2;
        monster.cbtPrefab = cbt;
        monster.dieFxPrefab = monster.downFxPrefab = fx;
        Scene.Fill(monster);
        return monster;
    }

    /// <summary>The tutorial weapon or cannon lying in the field, with its glow and the Item it fills.</summary>
    static GameObject Drop(string name, float x)
    {
        GameObject go = Scene.At(Scene.Object(name), x, 5);
        go.AddComponent<ParticleSystem>();
        go.AddComponent<Item>();
        go.AddComponent<SphereCollider>();
        return go;
    }
}
