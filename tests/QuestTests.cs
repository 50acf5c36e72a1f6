/*
 * Checks the field quests and the tutorial on a base quest scene built for each test. The
 * constructor gives the player level 1, 1000 health, a bomb attack of 100 and questWay 1, builds
 * the base scene and records every object in it. Quest sets questLevel, builds a field and returns
 * the first root clone that is not in that record; World.Clear(field) removes what a test added.
 * Ask and Enter send trigger messages, and Touches adds a FieldHost that delivers the touches of
 * colliders that meet. The tests then run time, acts and damage calls and check questCount against
 * Target and the dialog buttons.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The field quests (QuestGenerator and what it places, the quest NPC's dialog) and the tutorial.</summary>
public class QuestTests
{
    readonly PlayerData p = World.Boot();
    readonly HashSet<GameObject> field;
    readonly GameObject player;

    public QuestTests()
    {
        p.playerLevel = 1;
        p.totalBoomAttack = 100;
        p.currentHealth = p.currentMaxHealth = 1000;
        // With questWay 1 the quest of the current level appears; the non-appearance test sets 0
        // and sees nothing placed.
        p.questWay = 1;
        QuestScene.Base();
        player = GameObject.FindWithTag("Player");
        // A snapshot of the base scene, which Quest uses to tell new objects apart and World.Clear
        // uses to know what to keep.
        field = new HashSet<GameObject>(Host.Objects);
    }

    /// <summary>
    /// The dialog script lives on the object tagged Canvas and is looked up again on every read.
    /// </summary>
    QuestAdjudge Adjudge { get { return GameObject.FindWithTag("Canvas").GetComponent<QuestAdjudge>(); } }
    /// <summary>
    /// The kill or act count that the current questLevel's row asks for.
    /// </summary>
    int Target { get { return World.Data.QuestData[p.questLevel].questCount; } }

    /// <summary>The accepted quest of that level in its field, as the field's generator places it.</summary>
    GameObject Quest(int level, int field = 1)
    {
        p.questLevel = level;
        QuestScene.Build(field);
        Scene.Run(0.2f);
        // Returns null when the generator placed nothing for this level, field or state.
        return Host.Objects.FirstOrDefault(g => g.name.EndsWith("(Clone)") && g.transform.parent == null && !this.field.Contains(g));
    }

    /// <summary>Walks up to the quest NPC and presses its dialog's question button.</summary>
    void Ask() { Enter(GameObject.Find("QuestNpc"), player); Adjudge.QuestionButton(); }

    /// <summary>The host's touches of colliders that come together, as a field has them.</summary>
    static void Touches() { Scene.Object("FieldHost", GameObject.FindWithTag("Canvas")).AddComponent<FieldHost>(); }

    /// <summary>
    /// The player's own collider is used if it has one; otherwise a SphereCollider is added to
    /// deliver the trigger.
    /// </summary>
    static void Enter(GameObject target, GameObject who) { target.SendMessage("OnTriggerEnter", who.GetComponent<Collider>() ?? who.AddComponent<SphereCollider>()); }

    [Fact]
    public void AnAcceptedQuestAppearsAtItsPositionInItsField()
    {
        GameObject quest = Quest(0);

        Assert.Equal("Search(Clone)", quest.name);
        // The generator removes itself once it has placed its quest, so none remains alive.
        Assert.Equal(new Vector3(18, 0, 18), quest.transform.position);
        Assert.Empty(Scene.Live<QuestGenerator>());
    }

    [Fact]
    public void AQuestOutsideItsFieldNotAcceptedOrDoneDoesNotAppear()
    {
        // Level 50 does not belong to field 1, so nothing is placed and the generator is left
        // alive.
        Assert.Null(Quest(50, 1));
        Assert.Single(Scene.Live<QuestGenerator>());
        Assert.Null(Quest(0, 2));
        p.questWay = 0;
        Assert.Null(Quest(0));
        // A questCount of 1 marks the quest as done, so it is not placed again.
        p.questCount = 1;
        Assert.Null(Quest(0));
    }

    [Fact]
    public void WalkingUpToTheQuestNpcOpensItsDialogAndTheQuestionStartsTheSearch()
    {
        QuestFSM npc = Quest(0).GetComponentInChildren<QuestFSM>();

        Enter(npc.gameObject, player);

        Assert.True(Adjudge.dialogWindow.activeSelf && Adjudge.questionButton.activeSelf);
        // The dialog shows the NPC's texts 270 and 108, and the joystick is hidden while the
        // dialog is open.
        Assert.Equal((npc.MultiLanguage(270), npc.MultiLanguage(108)), (Adjudge.questDialog.text, Adjudge.characterName.text));
        Assert.False(Adjudge.joystick.activeSelf);
        // Leaving the trigger closes the dialog, and entering it again reopens it for the
        // question.
        npc.SendMessage("OnTriggerExit", player.GetComponent<Collider>());
        Assert.False(Adjudge.dialogWindow.activeSelf);
        Enter(npc.gameObject, player);

        Adjudge.QuestionButton();
        Scene.Run(0.2f);

        Assert.False(Adjudge.dialogWindow.activeSelf);
        // The question starts the search: isSearchaer is set, the joystick comes back and the
        // quest mark is hidden.
        Assert.True(npc.isSearchaer && Adjudge.joystick.activeSelf);
        Assert.False(npc.questMark.activeSelf);
    }

    [Fact]
    public void TheQuestionStartsTheProtectEscortAndCarryQuests()
    {
        QuestFSM protect = Quest(5).GetComponentInChildren<QuestFSM>();
        Ask();
        Scene.Run(0.2f);
        Assert.True(protect.GetComponent<QuestSpawnMonster>().isSpawn);
        // The protect quest spawns exactly one monster, and it is flagged isNpc.
        EnemyAIProcess monster = Scene.Live<EnemyAIProcess>().Single();
        Assert.True(monster.isNpc);
        // The monster is moved onto the NPC so that its strike reaches the NPC's receiver.
        monster.transform.position = protect.transform.position;
        monster.PlayerSightProcessAttack();   // the monster's strike reaches the NPC's receiver
        // The damage kills it, and UpperEnd ends the death clip, which is the step that counts the
        // finish.
        monster.EnemyDamage(100000);
        Scene.Run(0.1f);
        monster.UpperEnd();
        Assert.Equal(1, protect.GetComponent<QuestSpawnMonster>().questFinishCount);
        // Clearing back to the base scene lets the next Quest call find its own clone.
        World.Clear(field);

        QuestFSM escort = Quest(10).GetComponentInChildren<QuestFSM>();
        Vector3 from = escort.transform.position;
        Ask();
        // Within 8 s the escort has stopped standing and left its starting position.
        Scene.Run(8);
        Assert.False(escort.isStand);
        Assert.NotEqual(from, escort.transform.position);
        World.Clear(field);

        GameObject carry = Quest(15);
        // The carry quest's ArrivePoint stays hidden until the question is asked, and the player
        // already carries a QuestPushObject.
        Assert.False(carry.transform.FindChild("ArrivePoint").gameObject.activeSelf);
        Assert.NotNull(player.GetComponent<QuestPushObject>());
        Ask();
        Scene.Run(0.2f);
        Assert.True(carry.transform.FindChild("ArrivePoint").gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Box(Clone)"));
    }

    [Fact]
    public void TheEscortedNpcArrivesAndTheAnswerEndsCountsAndRemovesIt()
    {
        GameObject quest = Quest(10);
        QuestFSM npc = quest.GetComponentInChildren<QuestFSM>();
        Ask();
        Touches();

        // It walks its waypoints to the arrive point, whose touch the host delivers.
        for (int i = 0; i < 80 && !Adjudge.answerButton.activeSelf; i++) Scene.Run(1f);

        // When the escort arrives, its monsters stop spawning and the answer button comes up with
        // text 271.
        Assert.False(npc.GetComponent<QuestSpawnMonster>().isSpawn);
        Assert.True(Adjudge.dialogWindow.activeSelf && Adjudge.answerButton.activeSelf);
        Assert.Equal(npc.MultiLanguage(271), Adjudge.questDialog.text);

        Adjudge.AnswerButton();
        Scene.Run(0.2f);

        Assert.Equal(1, p.questCount);
        // The finished quest's root is destroyed, so the Unity object compares as false.
        Assert.False(quest);
        Assert.NotNull(GameObject.Find("questEndFxPrefab(Clone)"));
        Assert.False(Adjudge.dialogWindow.activeSelf);
    }

    [Fact]
    public void TheSearchEndsWhenTheCountIsReached()
    {
        QuestFSM npc = Quest(0).GetComponentInChildren<QuestFSM>();
        Ask();

        // A kill that counts for the search raises its count to the target.
        var monster = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Quest/Monster"), new Vector3(0, 0, -30), Quaternion.identity)).GetComponent<EnemyAIProcess>();
        // The monster is given quest 0's id so that its kill counts toward the search.
        monster.GetComponent<ResultItemProcess>().questId = World.Data.QuestData[0].questId;
        Host.Frame();
        monster.EnemyDamage(100000);
        Scene.Run(0.1f);
        monster.UpperEnd();
        Scene.Run(0.2f);

        // One kill brings questCount all the way to Target.
        Assert.Equal(Target, p.questCount);

        Assert.True(npc.isAnswer && Adjudge.answerButton.activeSelf);
        Assert.Equal(npc.MultiLanguage(272), Adjudge.questDialog.text);

        Adjudge.AnswerButton();
        Scene.Run(0.2f);
        Assert.False(npc);
        Assert.False(Adjudge.dialogWindow.activeSelf);
    }

    [Fact]
    public void ASearchNpcLeftAloneNeverAnswersAndTheSearchedOneStopsNearTheRobot()
    {
        QuestFSM npc = Quest(0).GetComponentInChildren<QuestFSM>();
        Touches();
        // In 600 s of walking no waypoint is an arrive point, so the answer never comes.
        Scene.Run(600);   // it walks its waypoints: none is an arrive point
        Assert.False(Adjudge.answerButton.activeSelf);

        Ask();
        // The player is put 10 units in front of the NPC, in the direction it faces.
        player.transform.position = npc.transform.position + npc.transform.forward * 10;
        Scene.Run(5);   // pushed on the ground toward the robot it faces, it stops within 4 units
        Assert.InRange(Vector3.Distance(npc.transform.position, player.transform.position), 3.5f, 4f);
        Assert.Equal(0, npc.transform.position.y);
    }

    [Fact]
    public void TheEscortsQuestionIsAskedOnceAndItRestsBeforeItWalks()
    {
        QuestFSM npc = Quest(10).GetComponentInChildren<QuestFSM>();
        Vector3 from = npc.transform.position;
        Touches();
        // The player stands on the NPC's spot, so the FieldHost delivers the touch that opens the
        // dialog within 0.2 s.
        player.transform.position = from;
        Scene.Run(0.2f);
        Adjudge.QuestionButton();

        // Its trigger is off now: walking away and back neither ends nor reopens the dialog.
        player.transform.position += new Vector3(0, 0, 10);
        Scene.Run(0.2f);
        player.transform.position = from;
        Scene.Run(3);
        Assert.False(Adjudge.dialogWindow.activeSelf || Adjudge.questionButton.activeSelf);
        // The escort has stayed where it started after 3 s.
        Assert.Equal(from, npc.transform.position);
    }

    [Fact]
    public void TheCarriedBoxAndThePigReachTheirArea()
    {
        GameObject quest = Quest(15);
        Ask();
        Touches();
        Scene.Run(0.2f);
        // With the player away from the box, its arrive act leaves the answer hidden.
        Scene.Act("arrive:Box(Clone)");
        Assert.False(Adjudge.answerButton.activeSelf);
        player.transform.position = GameObject.Find("Box(Clone)").transform.position;
        // The same act with the player standing at the box brings up the answer.
        Scene.Act("arrive:Box(Clone)");
        Assert.True(Adjudge.answerButton.activeSelf);
        Adjudge.AnswerButton();
        Scene.Run(0.2f);
        Assert.Equal(1, p.questCount);
        Assert.False(quest);
        Assert.False(Adjudge.dialogWindow.activeSelf);
        World.Clear(field);

        // The count is reset so that the pig quest's finish reads as 1.
        p.questCount = 0;
        Quest(20);
        Ask();
        Scene.Run(0.2f);
        GameObject pig = GameObject.Find("QuestPig(Clone)");
        // With the player 8 units away, the pig walks toward them and comes within 7 units in 0.5
        // s.
        player.transform.position = pig.transform.position + new Vector3(0, 0, 8);
        Scene.Run(0.5f);
        Assert.True(pig.GetComponent<Animation>().IsPlaying("Walk"));
        Assert.True(Vector3.Distance(pig.transform.position, player.transform.position) < 7);
        Touches();
        player.transform.position = GameObject.Find("ArrivePoint").transform.position;
        Scene.Run(3);
        Adjudge.AnswerButton();
        Scene.Run(0.2f);
        Assert.Equal(1, p.questCount);
    }

    [Fact]
    public void TheCampsAreDestroyedByBombsAndTheCountStopsAtTheTarget()
    {
        Quest(30);
        QuestCampProcess[] camps = Scene.Live<QuestCampProcess>().ToArray();
        // Three camps of 300 health each.
        Assert.Equal((3, 300), (camps.Length, camps[0].health));

        // Two kills reach Target, and the third camp survives.
        camps[0].HitDamage(300);
        camps[1].HitDamage(300);
        Scene.Run(0.2f);

        Assert.Single(Scene.Live<QuestCampProcess>());
        Assert.Equal(Target, p.questCount);
    }

    [Fact]
    public void TheCastleSendsMonstersWhileThePlayerIsThereAndFallsToItsHits()
    {
        QuestCastleProcess castle = Quest(35).GetComponent<QuestCastleProcess>();

        Enter(castle.gameObject, player);
        Scene.Run(0.5f);
        // One monster is sent in 0.5 s while the player is inside the castle's trigger.
        Assert.Single(Scene.Live<EnemyAIProcess>());

        // A hit lowers its health once, by the damage its popup shows.
        castle.EnemyDamage(10);
        Assert.Equal(castle.maxHealth - 10, castle.health);
        // Twice the maximum health destroys the castle, and the monsters it sent go with it.
        castle.EnemyDamage(castle.maxHealth * 2);
        Scene.Run(0.2f);

        Assert.False(castle);
        Assert.Empty(Scene.Live<EnemyAIProcess>());
        Assert.Equal(1, p.questCount);
    }

    [Fact]
    public void TheCentipedeDiesByItsDeathEventAndCounts()
    {
        QuestCentipede boss = Quest(40).GetComponent<QuestCentipede>();
        Animation body = boss.GetComponentInChildren<Animation>();
        player.transform.position = boss.transform.position + new Vector3(0, 0, 3);
        Scene.Run(0.2f);
        // Near the boss the robot's attack distance becomes 4.
        Assert.Equal(4, player.GetComponent<PlayerBase>()._attackDistance);

        // The tail strikes only from its clip: the death event before the death does nothing.
        Scene.Act("CentiDieprcess");
        Assert.True(boss);
        // Waits up to 1200 frames of 0.05 s, 60 s in all, for the Attack02 clip to play.
        for (int frame = 0; frame < 1200 && !body.IsPlaying("Attack02"); frame++) Scene.Run(0.05f);
        Scene.Act("centiTailAttack");
        Assert.NotNull(GameObject.Find("CentiTailRoot(Clone)"));
        boss.EnemyDamage(10);
        Assert.Equal(boss.maxHealth - 10, boss.health);
        boss.EnemyDamage(boss.maxHealth);
        Scene.Run(0.2f);
        Assert.True(boss.isDie && body.IsPlaying("Die"));
        Scene.Act("CentiDieprcess");

        Assert.False(boss);

        // Its death gives back the robot's reach and the camera it had near the boss.
        PlayerBase pBase = player.GetComponent<PlayerBase>();
        // These are the reaches the robot has once the boss is dead.
        Assert.Equal((2.5f, 5f, 3f), (pBase._attackDistance, pBase._bigAttackDistance, pBase._spinDistance));
        Assert.Equal(Vector3.zero, GameObject.Find("BossCamRotate").transform.localPosition);
        Assert.Equal((1, 1), (p.questCount, p.monsterCountNum));
    }

    [Fact]
    public void TheLongDefenceHoldsItsWaves()
    {
        QuestLongDefence defence = Quest(25).GetComponent<QuestLongDefence>();
        Enter(defence.gameObject, player);
        // Entering the defence trigger shows its defence button.
        Assert.True(Adjudge.defenceButton.activeSelf);

        // The button closes the dialog, activates the door and starts the spawning.
        Adjudge.defanceButton();
        Scene.Run(0.2f);
        Assert.True(defence.door.activeSelf && defence.isSpawn);
        Assert.False(Adjudge.dialogWindow.activeSelf);

        // Each pass waits 2 s for a spawn, kills the first live monster and ends its death clip.
        for (int killed = 0; killed < 3; killed++)
        {
            Scene.Run(2);
            EnemyAIProcess monster = Scene.Live<EnemyAIProcess>().First();
            monster.EnemyDamage(100000);
            Scene.Run(0.1f);
            monster.UpperEnd();
            Scene.Run(0.1f);
        }

        Assert.Equal(3, defence.monsterCount);
        Assert.False(defence.door.activeSelf || defence.isSpawn);
        Assert.True(Adjudge.normalFinishButton.activeSelf);
        Assert.Equal(1, p.questCount);
    }

    [Fact]
    public void TheLongDefenceFailsWhenItsMonstersBreakItsWall()
    {
        p.baseHealth = 1000;
        QuestLongDefence defence = Quest(25).GetComponent<QuestLongDefence>();
        Adjudge.defanceButton();
        // PlayerDamage on the defence lowers the wall's own health, here by 10.
        defence.PlayerDamage(10);
        Assert.Equal(defence.maxHealth - 10, defence.health);

        // Nobody fights the monsters: they reach the wall and strike it as their attack clips play.
        for (int strikes = 0; strikes < 30 && defence.health > 0; strikes++)
            Scene.Act("PlayerSightProcessAttack");

        Assert.True(defence.health <= 0);
        // The wall's fall opens the failure window and adds nothing to questCount.
        Assert.True(GameObject.FindWithTag("Canvas").GetComponent<PlayerStatusUIView>().questFailureWindow.activeSelf);
        Assert.Equal(0, p.questCount);
    }

    [Fact]
    public void DondonRunsFromThePlayerAndIsCaughtByTouch()
    {
        GameObject root = Quest(45, 2);
        QuestDondonGetWay dondon = root.GetComponentInChildren<QuestDondonGetWay>();
        dondon.GetComponent<NavMeshAgent>().stoppingDistance = 0.5f;   // it halts short of each point, as an agent does
        // The player starts 5 units behind Dondon, which sets it running within 0.5 s.
        player.transform.position = dondon.transform.position + new Vector3(0, 0, -5);
        Scene.Run(0.5f);
        Assert.True(dondon.isStart);
        Assert.NotEqual(dondon.pathPos[0].position, dondon.transform.position);
        Scene.Run(3);
        Assert.NotEqual(1, dondon.pathNum);   // it reached its first point and runs on

        Enter(dondon.gameObject, player);
        Scene.Run(0.2f);

        Assert.False(root);
        Assert.Equal(1, p.questCount);
    }

    [Fact]
    public void TheTutorialsStepsFallToTheRobotsOwnWalkAndActs()
    {
        // These values are saved before BuildTutorial, so the tutorial's robot starts from them.
        p.upAttack = 1000;
        p.currentBoomEx = 10;
        p.currentBulletEx = 6;
        DataManager.Save();
        QuestScene.BuildTutorial();
        TutorialManager t = GameObject.Find("TutorialManager").GetComponent<TutorialManager>();
        Scene.Run(0.2f);

        // The robot walks over the tutorial's weapon and cannon, equips them and turns to the
        // training monsters that followed it; no target has broken, so no clip reports a step.
        foreach (string word in new[] { "move:-3:5", "move:8.7:-4.4", "StateWindowOpen", "swap:Slot0:Weapon", "swap:Slot1:Cannon", "move:-1:0:0.1", "ResultProcess" })
            Scene.Act(word);
        Assert.Null(GameObject.Find("TutorialWeapon") ?? GameObject.Find("TutorialCannon"));
        Assert.False(t.isFinishMelee || t.isFinishBoom);

        // Each monster falls to its step's act, then the robot walks over the move point, shoots
        // the cannon's target, walks to the bomb target and bombs it; each target's breaking clip
        // reports its step.
        foreach (string word in new[] { "attack", "UpperEnd", "special", "UpperEnd", "bomb", "UpperEnd", "spin", "UpperEnd",
            "move:-3:6", "move:12:6:0.1", "shoot", "ResultProcess", "move:-9:5:0.8", "bomb", "bomb", "bomb", "ResultProcess" })
            Scene.Act(word);

        // Every public field of TutorialManager is read as a bool, and all seven must be true.
        Assert.Equal(new[] { true, true, true, true, true, true, true }, typeof(TutorialManager).GetFields().Select(f => (bool)f.GetValue(t)));
    }

    [Fact]
    public void ATutorialMonsterTakesOnlyTheHitOfItsStep()
    {
        QuestScene.BuildTutorial();
        TutorialMonster cannon = GameObject.Find("CannonTarget").GetComponent<TutorialMonster>();
        Scene.Run(0.2f);

        cannon.EnemyDamage(600);
        cannon.EnemySpecialDamage(600);
        // Without the special flag, neither the normal nor the special hit lowers its 1000 health.
        Assert.Equal(1000, cannon.health);

        player.GetComponent<PlayerBase>()._isAttackS = true;
        // With _isAttackS set, the special hit of 100 counts, leaving 900.
        cannon.EnemySpecialDamage(100);
        Assert.Equal(900, cannon.health);
    }
}
