/*
 * Exercises the battle lobby and the BattleField scene that BattleScene builds: joining and
 * leaving rooms, the waiting-phase bosses, the duel against a rival, and the rewards it pays. Each
 * test reaches the state it needs through the helpers, which build on each other: Lobby builds the
 * scene and walks the town's acts up to the battle button, Waiting creates a room from that lobby,
 * and Boss lets the countdown bring in a monster. Time passes through Scene.Run, and the player's
 * and the rival's acts go in as words to Scene.Act. Results are read back from the PlayerData,
 * PlayerPrefs, labels and live objects, often several at once in one tuple. Dispose resets the
 * static battle and network state, because PhotonNetwork and BattleScene.rival outlive a test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The battle lobby and BattleField as BattleScene builds them: rooms, the waiting-phase bosses, the duel and its rewards.</summary>
public class BattleTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts from the PlayerData that a
    /// fresh World.Boot returns.
    /// </summary>
    readonly PlayerData p = World.Boot();

    public BattleTests()
    {
        // This fixes the language for the text the tests compare against, such as "en 68", so the
        // result does not depend on the machine running them.
        Application.systemLanguage = SystemLanguage.English;
        p.playerName = "Ace";
        p.playerLevel = 1;
        p.battleticket = 3;
        p.totalHealth = p.baseHealth = 100;
        p.totalAttack = 10;
        p.totalMaxBoom = p.totalMaxBullet = p.boom = p.bullet = 5;
        // These values are saved before any scene is built. Tests that change a saved value before
        // building, such as robotSelect, call Save again.
        DataManager.Save();
    }

    public void Dispose()
    {
        // The world is cleared first. Then a rival left over from a duel is made to leave, and the
        // static fields are reset, so the next test starts with no rival, a running message queue
        // and no connection.
        World.Clear();
        if (BattleScene.rival != null)
            PhotonNetwork.SimulatePlayerLeave(BattleScene.rival);
        BattleScene.rival = null;
        PhotonNetwork.isMessageQueueRunning = true;
        PhotonNetwork.Disconnect();
    }

    /// <summary>The town's Start, the player's acts there, then Joseph's battle button: the lobby.</summary>
    static PhotonInit Lobby(params string[] inTown)
    {
        // The scene is built first. The two seconds that follow let the robot finish its teleport
        // before any act is given.
        BattleScene.Build();
        // The robot appears in the town after its teleport.
        Scene.Run(2f);
        // The caller's words go first, then the three that reach the lobby. ArmedLobby, for
        // example, passes six town words ahead of "enter:Joseph". Single fails unless exactly one
        // PhotonInit is live.
        foreach (string word in inTown.Concat(new[] { "enter:Joseph", "DialogButtonEvent", "BattleButtonEvent" }))
            Scene.Act(word);
        return Scene.Live<PhotonInit>().Single();
    }

    /// <summary>The lobby, with a sword and a cannon found and equipped in the town.</summary>
    static PhotonInit ArmedLobby()
    {
        // Drops a sword and a cannon, opens the equipment, swaps them into slots 0 and 1, and
        // closes the window with X.
        return Lobby("drop:sword", "drop:cannon", "EquipButtonEvent", "swap:Slot0:Weapon", "swap:Slot1:Cannon", "XButtonEvent");
    }

    /// <summary>Creates a room from the lobby; BattleField then holds the player's robot alone.</summary>
    static NetPlayerData Waiting(PhotonInit lobby)
    {
        // One NetPlayerData after 0.1 s is the owner's own robot, alone in the new room.
        lobby.OnClickCreateRoom();
        Scene.Run(0.1f);
        return Scene.Live<NetPlayerData>().Single();
    }

    static string Label(string name)
    {
        // Reads the text of the Text component on the object with that name.
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    static NetBossProcess Boss()
    {
        // 6.5 s covers the waiting-phase countdown. Before it, as the armed test checks, no object
        // named Monster exists.
        Scene.Run(6.5f);
        return GameObject.Find("Monster").GetComponent<NetBossProcess>();
    }

    [Fact]
    public void TheLobbyConnectsListsOpenRoomsAndJoiningOneSavesTheBattleNumbersAndStartsTheDuel()
    {
        p.robotSelect = 2;
        DataManager.Save();
        PhotonInit lobby = Lobby();
        Assert.Equal("en 68", lobby.networkConnect.text);

        Scene.Act("room:Arena");
        NetRoomData row = Scene.Live<NetRoomData>().Single();
        // "1/2" is the player count against the room size as the row shows it.
        Assert.Equal(("Arena", "1/2"), (row.textRoomName.text, row.textConnectInfo.text));

        Scene.Act("join:Arena");
        // Joining writes the player name and isBattle to PlayerPrefs, and isBattle matches the
        // robotSelect of 2 set above.
        Assert.Equal(("Ace", 2), (PlayerPrefs.GetString("netPlayerName"), PlayerPrefs.GetInt("isBattle")));
        Assert.Equal("BattleField", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // The second player in meets the room's owner at once: no standby, no bosses.
        Assert.Equal((2, "Rival"), (Scene.Live<NetPlayerData>().Count(), Label("Link_OtherName")));
        Assert.Null(GameObject.Find("standbyWindow"));
        Assert.Null(GameObject.Find("NetBossMansterManager"));
        // The chosen robot stands at the second spawn point with the saved stats.
        NetPlayerData me = Scene.Live<NetPlayerData>().Single(d => d.photonView.isMine);
        // isMine picks the local robot out of the two. Its netTotalAttack is the 10 that the
        // constructor saved.
        Assert.Equal(("NetworkHeavy(Clone)", new Vector3(0, 0, 3), p.totalAttack), (me.name, me.transform.position, me.netTotalAttack));
    }

    [Fact]
    public void CreatingOrJoiningARoomNeedsABattleTicketAndAConnection()
    {
        PhotonInit lobby = Lobby();
        p.battleticket = 0;
        lobby.OnClickCreateRoom();
        // With no ticket, creating a room only opens the caution with its message.
        Assert.Equal((true, "en 81"), (lobby.cuationWindow.activeSelf, lobby.cuationText.text));

        p.battleticket = 1;
        // The caution is hidden first, so the check after the random join sees it reopened by that
        // call.
        lobby.cuationWindow.SetActive(false);
        PhotonNetwork.Disconnect();
        lobby.OnClickJoinRandomRoom();
        Assert.Equal((true, "en 535"), (lobby.cuationWindow.activeSelf, lobby.cuationText.text));
        // No room exists, so the missing connection stopped the join.
        Assert.Null(PhotonNetwork.room);
    }

    [Fact]
    public void RandomJoinWithNoOpenRoomKeepsThePlayerInTheLobby()
    {
        PhotonInit lobby = Lobby();
        lobby.OnClickJoinRandomRoom();
        Scene.Run(0.1f);

        Assert.Equal((ClientState.JoinedLobby, "Ace"), (PhotonNetwork.connectionStateDetailed, PhotonNetwork.playerName));
        // The PhotonInit still converts to true, so no scene load destroyed it and the player
        // stayed in the lobby.
        Assert.True(lobby);
    }

    [Fact]
    public void LeavingTheLobbyDisconnectsResetsTheStreakSavesAndGoesToTown()
    {
        PhotonInit lobby = Lobby();
        p.successiveCount = 4;
        lobby.OnClickExit();
        // A scene load takes effect only on a later frame, so this run is needed before the build
        // index can be read.
        Scene.Run(0.1f);

        Assert.False(PhotonNetwork.connected);
        Assert.Equal(44, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
        // The streak of 4 set above comes back from PlayerPrefs as 0.
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("successiveCount"), PlayerPrefs.GetInt("isBattle")));
    }

    [Fact]
    public void AloneInTheRoomABossComesAfterTheCountdownTheRobotActsAndTheHudShowsHitsCooldownAndAmmo()
    {
        NetPlayerData me = Waiting(ArmedLobby());
        // The robot carries the equipment saved in the town: its names and stats.
        Slot[] equipped = Inventory.Instance.allSlots.Where(s => s.canContain != ItemType.GENERIC && !s.IsEmpty).ToArray();
        // Only the equipment slots (not GENERIC) that hold an item are kept, in slot order: the
        // sword first, then the cannon.
        Assert.Equal(new[] { ItemType.SWORD, ItemType.CANNON }, equipped.Select(s => s.CurrentItem.type));
        Item sword = equipped[0].CurrentItem, cannon = equipped[1].CurrentItem;
        // Instantiate adds "(Clone)" to the names, so the children under weaponPos and cannonPos
        // are copies of each item's selectItem.
        Assert.Equal((sword.selectItem + "(Clone)", cannon.selectItem + "(Clone)"), (me.weaponPos.GetChild(0).name, me.cannonPos.GetChild(0).name));
        Assert.Equal((sword.minAttack, cannon.minAttack, 7), (me.netPOptionMinAttack, me.netPOptionLongMinAttack, me.netPOptionLongSkillNum));
        NetMonsterView hud = Scene.Live<NetMonsterView>().Single();
        Assert.Null(GameObject.Find("Monster"));

        NetBossProcess boss = Boss();
        int health = p.currentHealth;
        Scene.Send(boss.gameObject, "PlayerSightProcessAttack");
        Scene.Run(0.1f);
        // The boss's hit is checked against a range of 8 to 9, not a single value.
        Assert.InRange(health - p.currentHealth, 8, 9);
        Assert.Equal(p.currentHealth.ToString(), hud.uiText[0].text);

        Scene.Click("DashButton");
        Scene.Run(0.3f);
        // 0.3 s after a dash, the dash gauge stands between 0.05 and 0.15. It was emptied and is
        // refilling.
        Assert.InRange(hud.gauges[2].fillAmount, 0.05f, 0.15f);
        Scene.Click("ShootButton");
        Scene.Event("ShootBullet");
        // Ammo starts at the 5 set in the constructor, so one shot leaves "4".
        Assert.Equal("4", hud.uiText[5].text);
        Assert.Single(Scene.Live<NetBulletMove>());

        // A second at the speed the town's level and equipment give.
        Scene.Act("move:1:0");
        // move:1:0 moves the robot along x for a second, so x lands within 1 of netPcurrentSpeed.
        Assert.InRange(me.transform.position.x, me.netPcurrentSpeed - 1, me.netPcurrentSpeed + 1);

        // Changing the skill effect switches the one shown before off.
        WeaponManager skill = me.GetComponent<WeaponManager>();
        GameObject before = skill.GetGoEnabled();
        // Switches to whichever of 4 and 5 is not current, so the check works from either starting
        // value.
        skill.fxEnabled = skill.fxEnabled == 5 ? 4 : 5;
        Scene.Send(me.gameObject, "ChangeFx");
        Assert.Equal((false, true), (before.activeSelf, skill.GetGoEnabled().activeSelf));

        // The boss's shot, still out when a rival arrives, hits the robot it touches, not the player's.
        boss.PlayerSightProcessLongAttack01();
        NetEnemyBossBullet shot = Scene.Live<NetEnemyBossBullet>().Single();
        Scene.Act("arrive");
        health = p.currentHealth;
        // The rival's collider goes in first and must leave the player's health unchanged. The
        // player's own collider then lowers it.
        Scene.Send(shot.gameObject, "OnTriggerEnter", BattleScene.rivalRobot.GetComponent<Collider>());
        Assert.Equal(health, p.currentHealth);
        Scene.Send(shot.gameObject, "OnTriggerEnter", me.GetComponent<Collider>());
        Assert.True(p.currentHealth < health);
    }

    [Fact]
    public void DondonWakesNearTheRobotWalksItsPathAndTakesEachHitOnce()
    {
        Waiting(Lobby());
        NetDondonProcess dondon = Scene.Live<NetDondonProcess>().Single();
        // Its agent stops near each point, not on it.
        dondon.GetComponent<NavMeshAgent>().stoppingDistance = 0.3f;
        Scene.Run(12);
        // After 12 s more than three path points must have been passed.
        Assert.True(dondon.pathNum > 3);

        int health = dondon.health;
        dondon.EnemyDamage(50);
        // One call of 50 takes exactly 50, no more.
        Assert.Equal(health - 50, dondon.health);
    }

    [Fact]
    public void ABossDiesToThePlayersHitsDropsPickupsThatPayWithThePopupAndTheNextOneComes()
    {
        PhotonInit lobby = Lobby();
        // This is raised after the lobby but before the room, so the robot built by Waiting
        // carries the attack of 5000.
        p.totalAttack = 5000;
        NetPlayerData me = Waiting(lobby);
        NetBossProcess boss = Boss();
        Scene.Click("AttackButton");
        Scene.Event("GetWeaponDamage");
        Scene.Run(0.1f);
        Assert.True(boss.isDie);

        Scene.Event("EnemyDie", boss.gameObject);
        Scene.Run(0.1f);
        NetItemProcess[] drops = Scene.Live<NetItemProcess>().ToArray();
        // EnemyDie produces four pickups.
        Assert.Equal(4, drops.Length);
        // The sum of the four counts a pickup can raise. The gain is compared with the amount the
        // popup shows in getItemText[1].
        Func<int> held = () => p.playerGold + p.gemRubby + p.stuffHorn + p.stuffBone;
        int was = held();
        me.transform.position = drops[0].transform.position;   // the robot walks over it
        // A single frame with the robot on the pickup is enough to collect it and open the popup.
        Scene.Run();
        NetItemPickUpProcess popup = Scene.Live<NetItemPickUpProcess>().Single();
        Assert.True(popup.getItemWindowPrefab.activeSelf);
        Assert.Equal(was + int.Parse(popup.getItemText[1].text), held());
        Assert.Equal(3, Scene.Live<NetItemProcess>().Count());

        // Ten more seconds bring in the next boss.
        Scene.Run(10);
        Assert.NotNull(GameObject.Find("Monster"));
    }

    [Fact]
    public void DyingInTheWaitingPhaseOpensTheDieWindowAndLeavesTheRoom()
    {
        Waiting(Lobby());
        NetMonsterView hud = Scene.Live<NetMonsterView>().Single();
        NetBossProcess boss = Boss();
        // Health of 5 is below the boss's hit of 8 to 9 seen in the armed test, so this hit kills
        // the player.
        p.currentHealth = 5;
        Scene.Send(boss.gameObject, "PlayerSightProcessAttack");
        Scene.Run(0.1f);
        Assert.True(hud.dieWindow.activeSelf);

        // 1.5 s after the die window, the room has been left and the lobby is back.
        Scene.Run(1.5f);
        Assert.Null(PhotonNetwork.room);
        Assert.Single(Scene.Live<PhotonInit>());
        // A death in the waiting phase shows no finish window in the lobby.
        Assert.False(Scene.Live<PhotonInit>().Single().finishWindow.activeSelf);
    }

    [Fact]
    public void TheDuelStartsWhenARivalArrivesItsHitsLowerHealthAndTheLoserSeesDefeatAndPaysALoss()
    {
        PhotonInit lobby = Lobby();
        p.successiveCount = 2;
        p.playerGold = 100;
        NetPlayerData me = Waiting(lobby);
        Scene.Act("arrive");
        // The standby ends on the rival's arrival. The rival's health label reads "2000 / 2000"
        // and the HUD's CanvasGroup becomes fully visible.
        Assert.Equal(("Rival", "2000 / 2000", 1f), (Label("Link_OtherName"), Label("Link_OtherHealthText"), me.Cgroup.alpha));
        Assert.Null(GameObject.Find("standbyWindow"));

        // The rival's client writes its robot's moves: here it runs, then swings; its clip's event hits only then.
        Scene.Act("rivalmove:1:2");
        GameObject rival = BattleScene.rivalRobot;
        Assert.Equal((1f, 2f, true), (rival.transform.position.x, rival.transform.position.z, rival.GetComponent<Animation>().IsPlaying("Run")));
        int full = me.netCurrentHealth;
        // While the rival only runs, its damage event takes nothing.
        Scene.Act("rival:GetWeaponDamage");
        Assert.Equal(full, me.netCurrentHealth);
        Scene.Act("rivalmove:1:2:Attack01");
        Scene.Act("rival:GetWeaponDamage");
        // 150 less the defence of 6 (the town's level 1), or a critical's 450.
        Assert.Contains(full - me.netCurrentHealth, new[] { 148, 450 });
        Assert.Equal(me.netCurrentHealth + " / " + full, Label("Link_MyHealthText"));

        // The dash shows its effect and empties the gauge, which refills; the raised shield shows.
        NetPlayerBase robot = me.GetComponent<NetPlayerBase>();
        robot.DashButton();
        Scene.Run(0.3f);
        // 0.3 s after the dash, its effect is showing and the gauge is refilling from empty.
        Assert.True(robot._dashFx.activeSelf);
        Assert.InRange(GameObject.Find("Dash_MyGauge").GetComponent<Image>().fillAmount, 0.05f, 0.15f);
        robot.DefenceButton();
        Scene.Run(0.1f);
        // Raising the shield switches the dash effect off.
        Assert.Equal((false, true), (robot._dashFx.activeSelf, robot._shieldRoot.activeSelf));
        robot.DefenceButton();

        // The rival comes up to the dashed robot and swings.
        me.netCurrentHealth = 1;
        // The invariant culture keeps '.' as the decimal point, so a culture using ',' cannot
        // break the ':'-separated words that Scene.Act reads. The point is one unit ahead of the
        // robot in z.
        string near = FormattableString.Invariant($"{me.transform.position.x}:{me.transform.position.z + 1}");
        Scene.Act("rivalmove:" + near);
        Scene.Act("rivalmove:" + near + ":Attack02");
        Scene.Act("rival:GetWeaponDamage");
        // Health of 1 makes this swing the last one. The result label and a CanvasGroup alpha of 1
        // show the defeat.
        Assert.Equal(("en 21", 1f), (Label("Link_resultText"), me.resultWindow.GetComponent<CanvasGroup>().alpha));
        Scene.Run(2);
        lobby = Scene.Live<PhotonInit>().Single();
        // Two seconds later the lobby is back. The streak of 2 drops to 0, the 3 tickets from the
        // constructor are down to 2, gold goes from 100 to 150, and one loss and one win point are
        // recorded.
        Assert.Equal((0, 2, 150, 1, 1), (p.successiveCount, p.battleticket, p.playerGold, p.loseCount, p.winPoint));
        // The finish window's first result text shows "- 1".
        Assert.Equal((true, "- 1"), (lobby.finishWindow.activeSelf, lobby.finishRsultText[0].text));
    }

    [Fact]
    public void WinningTheDuelPaysByTheStreakBackInTheLobby()
    {
        PhotonInit lobby = Lobby();
        p.successiveCount = 2;
        // With the best streak equal to the current one, the win must push it up too.
        p.highWinCount = 2;
        Waiting(lobby);
        Scene.Act("arrive");
        // The win result comes in as the rival's RPC, which shows the victory label before anyone
        // leaves.
        Scene.Act("rpc:WinResultProcess");
        Assert.Equal("en 20", Label("Link_resultText"));

        Scene.Act("leave");
        lobby = Scene.Live<PhotonInit>().Single();
        // The streak goes from 2 to 3, the tickets from 3 to 6, and gold to 300.
        Assert.Equal((3, 6, 3, 3, 300), (p.successiveCount, p.battleticket, p.gemEmerald, p.playerPoint, p.playerGold));
        // highWinCount follows the new streak from 2 to 3.
        Assert.Equal((1, 3, 3), (p.winCount, p.winPoint, p.highWinCount));
        // The payout of 300 appears in finishRsultText[6].
        Assert.Equal((true, "+ 300"), (lobby.finishWindow.activeSelf, lobby.finishRsultText[6].text));
    }

    [Fact]
    public void AHitIsLoweredByDefenceTripledByACriticalCutToATenthByTheShieldAndNeverLost()
    {
        NetPlayerData me = Waiting(Lobby());
        me.netPcurrentDefence = 100;
        me.netBaseCritical = 50;
        // The health is large enough that 200 hits of up to 3000 each never empty it.
        me.netCurrentHealth = 1000000;
        var losses = new List<int>();
        for (int i = 0; i < 200; i++)
        {
            int was = me.netCurrentHealth;
            // Even turns use ApplyDamage and odd turns ApplyDamageBullet, so both paths must give
            // the same two losses.
            if (i % 2 == 0) me.ApplyDamage(1000); else me.ApplyDamageBullet(1000);
            losses.Add(was - me.netCurrentHealth);
        }
        // Every loss is one of two values: 700 for a plain hit and 3000 for a critical, three
        // times the 1000 dealt.
        Assert.Equal(new[] { 700, 3000 }, losses.Distinct().OrderBy(l => l));

        Scene.Click("DefenceButton");
        int health = me.netCurrentHealth;
        me.ApplyDamage(1000);
        // With the shield up, the 1000 hit costs 100, a tenth.
        Assert.Equal(100, health - me.netCurrentHealth);

        // A monster's hit comes off the player's own health, after defence.
        Scene.Click("DefenceButton");
        p.currentHealth = 500;
        Scene.Send(me.gameObject, "PlayerDamage", 100);
        // The second click lowers the shield. PlayerDamage of 100 then takes 70 off the player's
        // own 500, leaving 430.
        Assert.Equal(430, p.currentHealth);
    }

    [Fact]
    public void TheEliteBombHitsEveryTargetInReachWithTripleItsDamage()
    {
        Waiting(Lobby());
        GameObject prefab = (GameObject)Resources.Load("Bosses/Golem");
        // Two golems stand at x = 3 and x = -3, both at z = 8. The bomb is placed at (0, 0, 8),
        // between them.
        NetBossProcess[] bosses = new[] { 3, -3 }.Select(x => ((GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, 8), Quaternion.identity)).GetComponent<NetBossProcess>()).ToArray();
        // One frame lets the new bosses start before LevelSelect and the health of 5000 are set on
        // them.
        Host.Frame();
        foreach (NetBossProcess b in bosses)
        {
            b.LevelSelect(0);
            b.health = 5000;
        }
        NetEliteBoom bomb = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Projectiles/EliteBoom"), new Vector3(0, 0, 8), Quaternion.identity)).GetComponent<NetEliteBoom>();
        bomb.damage = 100;
        bomb.EnemySightProcessAttack();

        // EnemySpecialDamage takes the hit off once; its popup shows it.
        Assert.Equal(new[] { 4700, 4700 }, bosses.Select(b => b.health));
    }

    [Fact]
    public void TheSpeedRobotsBlastAndItsDronesMissilesHitTheBoss()
    {
        // Rolls from a fixed seed, with which the boss attacks rather than escapes (an escaping boss takes no special hit).
        UnityEngine.Random.InitState(1);
        // robotSelect 1, saved before the lobby is built, chooses the robot whose special blast
        // and drones are tested.
        p.robotSelect = 1;
        DataManager.Save();
        NetPlayerData me = Waiting(ArmedLobby());
        NetBossProcess boss = Boss();
        boss.LevelSelect(0);
        int was = boss.health;
        Scene.Click("SpecialButton");
        Scene.Event("EnemySightProcessAttackSpeedBigBoomb");
        Scene.Run(0.3f);
        Assert.True(boss.health < was);
        // After the blast, the bomb count label reads "x2".
        Assert.Equal("x2", Label("Link_MyBoombEx"));

        Scene.Event("EnemySightProcessAttackSpeedOptionSpawn");
        // The drones' missiles are live 3.1 s after the spawn event. Each carries the owner's id.
        Scene.Run(3.1f);
        NetHeavyMisile misile = Scene.Live<NetHeavyMisile>().First();
        Assert.Equal(me.ownerId, misile.myId);
        was = boss.health;
        // The boss has a Collider added so the missile's trigger receives one. The missile then
        // counts as destroyed, since it converts to false.
        Scene.Send(misile.gameObject, "OnTriggerEnter", boss.gameObject.AddComponent<Collider>());
        Scene.Run(0.1f);
        Assert.True(boss.health < was);
        Assert.False(misile);
    }
}
