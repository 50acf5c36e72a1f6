/*
 * Drives the town hub and the battle base through their public button events and scripted scene
 * actions, then checks PlayerData fields, UI object states and saved PlayerPrefs. xUnit builds a
 * new instance for each test, so the field initializer calls World.Boot every time: it clears the
 * scene roots, reloads scene 0, deletes all PlayerPrefs and zeroes PlayerData, all before the
 * constructor body forces English and loads. Tests that use the town write PlayerData first and
 * then call Enter. Enter saves those values so the town's Start reads them back. Expected labels
 * come from language-table rows through En rather than literal wording.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Scenes = UnityEngine.SceneManagement.SceneManager;

/// <summary>The town hub (scene 44) as the start builds it, and the battle base.</summary>
public class TownTests : IDisposable
{
    /// <summary>
    /// The shared PlayerData singleton, reset by Boot for each test; this initializer runs before
    /// the constructor body.
    /// </summary>
    readonly PlayerData p = World.Boot();
    /// <summary>
    /// Set only by Enter, so it stays null in the battle-base and music tests.
    /// </summary>
    ButtonManager town;

    public TownTests()
    {
        // Forced before loading because theories change the device language and the labels depend
        // on it.
        Application.systemLanguage = SystemLanguage.English;
        // Runs after Boot has deleted every saved key.
        DataManager.Load();
    }

    /// <summary>Saves the progress set by the test, builds the town and runs its Start until the robot has appeared.</summary>
    ButtonManager Enter()
    {
        // Saving first makes the progress the town loads on Start the same as what the test just
        // wrote into p.
        DataManager.Save();
        town = TownScene.Build();
        Scene.Run(2f);
        return town;
    }

    public void Dispose()
    {
        Application.systemLanguage = SystemLanguage.English;
    }

    /// <summary>
    /// English text of one language-table row; tests compare against rows so they do not depend on
    /// the exact wording.
    /// </summary>
    static string En(int row) { return World.Data.LanguageData[row].engLanguage; }

    [Fact]
    public void EnteringTheTownLoadsTheProgressRefillsTheLoadoutAndWelcomesANewPlayer()
    {
        // Invalid or partial values that entering the town must correct: negative gold, and kits
        // not yet split into the loadout.
        p.playerGold = -40;
        p.playerChip = 7;
        p.buySpeedRobot = 1;
        p.hillKit = 5;

        Enter();

        // The negative gold is read back as 0.
        Assert.Equal(0, p.playerGold);
        // The first two item counters show the corrected gold and the 7 chips.
        Assert.Equal(new[] { "0", "7" }, town.currentItemText.Take(2).Select(t => t.text));
        // The 5 kits are split into 3 kept and 2 loaded into the current slot, so the total stays
        // 5.
        Assert.Equal((3, 2), (p.hillKit, p.currentHillKitEx));
        Assert.Equal((false, true, true, false), (town.robotLockImage[0].activeSelf, town.robotSelectButton[0].activeSelf, town.robotLockImage[1].activeSelf, town.robotSelectButton[1].activeSelf));
        Assert.Equal((En(106), En(310), En(311)), (town.uiText[0].text, town.chaShopText[0].text, town.rankingText[0].text));
        // Cleared data leaves firstStart at 0, so the welcome dialog opens.
        Assert.True(town.dialogWindow.activeSelf && town.firstDialogText.activeSelf);
        Assert.Equal(En(110), town.charName.text);
        Assert.False(town.couponButton.activeSelf);
        Assert.Equal("Lv 1", town.pView.levelText.text);
    }

    [Theory]
    [InlineData(SystemLanguage.Korean, 0, true)]
    [InlineData(SystemLanguage.Korean, 1, false)]
    [InlineData(SystemLanguage.Japanese, 0, false)]
    public void TheLabelsFollowTheDeviceLanguageAndOnlyKoreaSeesTheCouponButtonUntilEveryCouponIsUsed(SystemLanguage language, int used, bool coupon)
    {
        // Korean with no coupon used shows the button; Korean with every counter at 1 hides it;
        // Japanese never shows it.
        Application.systemLanguage = language;
        // Marks all three coupon groups as used, or none, in one step.
        p.getPoint = p.getChip = p.getKit = used;

        Enter();

        EquipmentData.LanguageList row = World.Data.LanguageData[106];
        // Row 106 is read from the Korean or Japanese column, matching the language set above.
        Assert.Equal(language == SystemLanguage.Korean ? row.korLanguage : row.jarLanguage, town.uiText[0].text);
        Assert.Equal(coupon, town.couponButton.activeSelf);
    }

    [Fact]
    public void WalkingUpToAnNpcAndTalkingOpensItsServiceWhichTheCloseButtonShutsAndTheNextWalkLeavesIt()
    {
        // A walk is simulated with "enter:" actions, which fire the NPC's trigger.
        Enter();

        // Standing in William's trigger shows the talk button, labelled from row 117.
        Scene.Act("enter:William");
        Assert.True(town.dialogButton.activeSelf);
        Assert.Equal(En(117), town.dialogButton.GetComponentInChildren<Text>().text);

        // Talking shows the NPC's name, portrait 7 and its own service button, the kit maker.
        town.DialogButtonEvent();
        Assert.Equal((En(217), town.charImages[7]), (town.charName.text, town.linkCharImage.sprite));
        Assert.True(town.dialogWindow.activeSelf && town.makeKitButton.activeSelf);

        town.MakeKitButtonEvent();
        Assert.True(town.makeKitWindow.activeSelf);

        // Closing hides the service window, the dialog and the service button, and brings the
        // joystick back. It also records the first start as done.
        town.XButtonEvent();
        Assert.False(town.makeKitWindow.activeSelf || town.dialogWindow.activeSelf || town.makeKitButton.activeSelf);
        Assert.True(town.joystick.activeSelf);
        Assert.Equal(1, p.firstStart);

        // A walk to James leaves William's trigger first: the dialog is James's alone.
        Scene.Act("enter:James");
        // The kit button stays hidden here, so the previous NPC's service does not carry over.
        town.DialogButtonEvent();
        Assert.Equal(En(212), town.charName.text);
        Assert.False(town.makeKitButton.activeSelf);
    }

    [Fact]
    public void TheCloseButtonRefusesWhileTheStatusResultIsOpen()
    {
        // With no NPC entered, the dialog opened here is the new player's welcome.
        Enter();
        town.DialogButtonEvent();

        // While the status result is open, closing is refused: the dialog stays and firstStart
        // stays 0.
        town.statusResultwindow.SetActive(true);
        town.XButtonEvent();
        Assert.True(town.dialogWindow.activeSelf);
        Assert.Equal(0, p.firstStart);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(43, 2)]
    [InlineData(94, 3)]
    [InlineData(160, 4)]
    public void TheFieldsOpenByQuestLevel(int questLevel, int open)
    {
        // Sample quest levels and the number of field buttons shown at each: 0→1, 43→2, 94→3,
        // 160→4.
        p.questLevel = questLevel;
        Enter();

        town.DialogButtonEvent();

        Assert.Equal(open, town.fieldButton.Count(b => b.activeSelf));
    }

    [Fact]
    public void NpcsPatrolTheirWaypointsAndStandStillToTalk()
    {
        Enter();
        // Tomas is one of the NPCs that walk between waypoints.
        Transform tomas = GameObject.Find("Tomas").transform;
        Vector3 start = tomas.position;

        // After 3 seconds he has moved from where he started.
        Scene.Run(3f);
        Assert.NotEqual(start, tomas.position);

        // Once the player is in his trigger, he holds the same position for 5 seconds.
        Scene.Act("enter:Tomas");
        Vector3 talking = tomas.position;
        Scene.Run(5f);
        Assert.Equal(talking, tomas.position);
    }

    [Fact]
    public void TheSpeechBubbleCyclesFromTheQuestToTheLoadoutWarnings()
    {
        // questWay 1 is the accepted state, the value QuestAcceptEvent sets.
        p.questWay = 1;
        Enter();
        TalkBoxProcess bubble = GameObject.Find("TalkBox").GetComponent<TalkBoxProcess>();

        // The bubble first names the area of quest 0, then after 6 seconds turns to the loadout
        // warning in row 514.
        Assert.Equal("Let's go!!! " + World.Data.QuestData[0].questAreaEng, bubble.talkText.text);
        Scene.Run(6f);
        Assert.Equal(En(514), bubble.talkText.text);
        Assert.True(bubble.talkBoxWindow.activeSelf);
    }

    [Fact]
    public void TheQuestGiverHandsOutItsQuestFromItsDialog()
    {
        // Quest 0's giver, James, carries a quest mark on a fresh start.
        Enter();
        Assert.NotNull(GameObject.Find("JamesQuestMark"));

        Scene.Act("enter:James");
        town.DialogButtonEvent();
        Assert.True(town.questButton.activeSelf);

        town.QuestButtonEvent();
        Assert.True(town.questWindow.activeSelf && town.questAcceptButton.activeSelf);
        Assert.Equal(World.Data.QuestData[0].questTitleEng, town.qManager.questText[0].text);

        // Accepting sets questWay to 1, shows the tracker with "0 / 1" and closes the quest
        // window.
        town.QuestAcceptEvent();
        Assert.Equal(1, p.questWay);
        Assert.True(town.questRoot.activeSelf);
        Assert.False(town.questWindow.activeSelf);
        Assert.Equal("0 / 1", town.qView.countText.text);
    }

    [Fact]
    public void AQuestAboveThePlayersLevelShowsTheCaution()
    {
        // Quest 5 against a new player at Lv 1: accepting shows the caution and leaves questWay at
        // 0.
        p.questLevel = 5;
        Enter();

        town.QuestAcceptEvent();

        Assert.True(town.cuationWindow.activeSelf);
        Assert.Equal(0, p.questWay);
    }

    [Fact]
    public void CompletingAQuestPaysItsRewardsMovesToTheNextAndSaves()
    {
        // Quest 4 with its count already reached. All balances start at zero, so each one after
        // completion equals the matching reward field.
        EquipmentData.QuestList quest = World.Data.QuestData[4];
        p.questLevel = 4;
        p.questWay = 1;
        p.questCount = quest.questCount;
        Enter();

        // Completing also advances to quest 5, resets way and count, and saves questLevel. It
        // moves the quest mark from Micle to Joseph.
        town.QuestCompleteEvent();

        Assert.Equal((quest.questExp, quest.questGold, quest.questGem, quest.questTicket, quest.questHillKit, quest.questBoom, quest.questOil, quest.questPoint, quest.questKey),
            (p.currentExp, p.playerGold, p.gemTopas, p.ticket, p.hillKit, p.boom, p.oil, p.playerPoint, p.questKey));
        Assert.Equal((5, 0, 0), (p.questLevel, p.questWay, p.questCount));
        Assert.Equal(5, PlayerPrefs.GetInt("questLevel"));
        Assert.Null(GameObject.Find("MicleQuestMark"));
        Assert.NotNull(GameObject.Find("JosephQuestMark"));
    }

    [Fact]
    public void CompletingTheLastQuestParksTheLineAt199()
    {
        // Quest 198 is treated as the last one; completing it leaves questLevel at 199, sets
        // questAllFinish and hides every quest mark.
        p.questLevel = 198;
        p.questWay = 1;
        p.questCount = World.Data.QuestData[198].questCount;
        Enter();

        town.QuestCompleteEvent();

        Assert.Equal((199, 30, 1), (p.questLevel, p.questKey, p.questAllFinish));
        Assert.DoesNotContain(town.qManager.questMarks, m => m.activeSelf);
    }

    [Fact]
    public void AGuideStepIsDoneOnlyWhenCurrentAndItsButtonPaysAndMovesOn()
    {
        // The current guide step is 2.
        p.guideQuestCount = 2;
        Enter();
        GuideWindowProcess guide = town.Gprocess;

        // A check for any other step, here 3, changes nothing; only the current step sets
        // guideCount and shows the reward button.
        guide.GuideQuestCheck(3);
        Assert.Equal(0, p.guideCount);
        guide.GuideQuestCheck(2);
        Assert.Equal(1, p.guideCount);
        Assert.True(guide.guideButton.activeSelf);

        // The table row lives on the DataManager, which World.Clear keeps across tests, so it is
        // changed only around the button press and reset right after.
        EquipmentData.GuideList step = World.Data.GuideData[2];
        (step.guidePoint, step.guideKey) = (5, 2);      // a step that also pays points and keys
        guide.GuideButtonEvent();
        (step.guidePoint, step.guideKey) = (0, 0);
        // The button pays the step's gold plus the 5 points and 2 keys set above, then moves to
        // step 3 and hides itself.
        Assert.Equal((3, 0, step.guideGold, 5, 2), (p.guideQuestCount, p.guideCount, p.playerGold, p.playerPoint, p.questKey));
        Assert.Equal(World.Data.GuideData[3].guideTitleEng, guide.uiText[0].text);
        Assert.False(guide.guideButton.activeSelf);
    }

    [Fact]
    public void TheTrackerShowsTheQuestProgressAndPaysFromItsOwnButton()
    {
        EquipmentData.QuestList quest = World.Data.QuestData[3];
        // The guide step is set to 10 and quest 3 is one short of its count.
        p.guideQuestCount = 10;
        p.questLevel = 3;
        p.questWay = 1;
        p.questCount = quest.questCount - 1;
        Enter();
        GuideWindowProcess guide = town.Gprocess;

        // For a count of n the tracker reads "n-1 / n" and keeps its pay button hidden.
        Assert.Equal((quest.questCount - 1) + " / " + quest.questCount, guide.uiText[7].text);
        Assert.False(guide.questButton.activeSelf);

        // Reaching the count and calling CheckQuest shows the button.
        p.questCount++;
        guide.CheckQuest();
        Assert.True(guide.questButton.activeSelf);

        // Pressing the button pays quest 3's gold, moves to quest 4 and opens the request window.
        guide.QuestButtonEvent();
        Assert.Equal((4, quest.questGold), (p.questLevel, p.playerGold));
        Assert.True(guide.requestWindow.activeSelf);
    }

    [Fact]
    public void ExperiencePastTheLevelsMaximaRaisesEveryLevelItReachesWithTheSurplusTheNewBaseStatsAndHealthMaximumKeepingTheQuestCount()
    {
        Enter();
        // Worked case: from Lv 1, baseMaxExp lifts the player to 2 and row 2's ext lifts them to
        // 3, leaving 30.
        p.currentExp = p.baseMaxExp + World.Data.PlayerData[2].ext + 30;
        (p.questLevel, p.questWay, p.questCount) = (2, 1, 2);   // a questSave 1 quest, saved as 0 while unfinished

        // The status view applies the level-ups when it refreshes.
        town.pView.StatusUiView();

        EquipmentData.PlayerState row = World.Data.PlayerData[3];
        // After refreshing, the player is at Lv 3 with 30 exp. The maximum exp and health come
        // from row 3, and the quest count is still 2.
        Assert.Equal((3, 30, row.ext, row.health, 2), (p.playerLevel, p.currentExp, p.baseMaxExp, p.totalHealth, p.questCount));
        Assert.True(town.pView.levelUpFx.activeSelf);
        Assert.Equal(("Lv 3", "30 / " + row.ext), (town.pView.levelText.text, town.pView.expText.text));
        Assert.EndsWith(" / " + row.health, town.pView.healthText.text);
    }

    [Fact]
    public void TheChosenRobotIsStampedSavedOnLeavingAndItsStatsApplyOnTheNextLoad()
    {
        p.buyHeavyRobot = 1;
        Enter();

        // Only the third stamp, index 2, is shown for the heavy robot.
        town.HeavySelectButton();
        Assert.Equal(new[] { false, false, true, false }, town.robotStempImage.Select(s => s.activeSelf));

        // Leaving for stage 1 saves the choice on the way out.
        town.StageChangeButtonEvent(1);
        Scene.Run(2f);
        Assert.Equal(1, Scenes.GetActiveScene().buildIndex);

        // The choice is wiped in memory, so the next load has to restore it from the save; that
        // load applies robot 2's speed of 9.
        p.robotSelect = 0;
        DataManager.Load();
        Assert.Equal((2, 9f), (p.robotSelect, p.totalSpeed));
    }

    [Theory]
    [InlineData("Dungoen", "EnterButtonEvent", 4, 1)]
    [InlineData("Slot", "EnterButtonEvent", 3, 0)]
    [InlineData("Joseph", "BattleButtonEvent", 39, 1)]
    [InlineData(null, "ShopButtonEvent", 42, 1)]
    public void LeavingTownSavesAndLoadsTheScene(string door, string button, int scene, int ticketsLeft)
    {
        // One ticket, one battle ticket and 50 chips, so no exit is refused. Among these exits,
        // only the slot door used up the ticket.
        p.ticket = 1;
        p.battleticket = 1;
        p.playerChip = 50;
        Enter();
        if (door != null)
        {
            Scene.Act("enter:" + door);
            town.DialogButtonEvent();
        }

        Scene.Click(button);
        Scene.Run(2f);

        Assert.Equal(scene, Scenes.GetActiveScene().buildIndex);
        Assert.Equal(ticketsLeft, PlayerPrefs.GetInt("ticket"));
    }

    [Fact]
    public void LeavingTownIsRefusedWithoutTicketsChipsOrAKnownStage()
    {
        p.ticket = 1;
        Enter();

        // Stage 99 is unknown, so the battle button refuses with row 536.
        town.StageChangeButtonEvent(99);
        town.BattleButtonEvent();
        Assert.Equal(En(536), town.dialogText.text);
        // With 0 chips, the slot entrance refuses with row 424.
        town.isSlot = true;
        town.EnterButtonEvent();
        Assert.Equal(En(424), town.dialogText.text);
        town.isSlot = false;
        // With no ticket, the gem entrance refuses with row 425.
        town.isGem = true;
        p.ticket = 0;
        town.EnterButtonEvent();
        Assert.Equal(En(425), town.dialogText.text);
        Scene.Run(2f);

        // Unity's bool check confirms that the town object survived, so no scene was loaded.
        Assert.True(town);
        Assert.Equal(0, p.merchantCount);
    }

    [Fact]
    public void ACouponPaysItsGroupOnceAndRefusesAnEmptyARepeatedOrAnUnknownSerial()
    {
        Enter();
        town.CouponButtonEvent();
        CouponInputProcess coupon = town.couponWindowRoot.GetComponentInChildren<CouponInputProcess>();
        // Types a serial, submits it and returns the caution text, or null if no caution appeared.
        // It hides the caution so the next call reads a fresh one.
        string Redeem(string serial)
        {
            coupon.inputCouponNumber.text = serial;
            coupon.CheckCouponButton();
            string said = coupon.cautionWindow.activeSelf ? coupon.cautionText.text : null;
            coupon.cautionWindow.SetActive(false);
            return said;
        }

        // An empty serial gets a caution.
        Assert.Equal("번호를 입력하세요.", Redeem(""));
        // A valid serial pays 1500 points, marks its group used, shows the items and closes the
        // coupon window.
        Assert.Null(Redeem("INDI-0001-AAAA"));
        Assert.Equal((1500, 1), (p.playerPoint, p.getPoint));
        Assert.True(coupon.getItemRoot.activeSelf);
        Assert.False(town.couponWindowRoot.activeSelf);

        town.CouponButtonEvent();
        // A second serial of the same group is refused, as is an unknown one; the points stay at
        // 1500.
        Assert.Equal("이미 아이템이 지급되어 사용할 수 없습니다.", Redeem("INDI-0012-BBBB"));
        Assert.Equal("일치하는 번호가 없습니다.", Redeem("NOPE"));
        Assert.Equal(1500, p.playerPoint);
    }

    [Fact]
    public void TheBattleBasePlacesTheChosenRobotRefillsAndTeleportsBackToTown()
    {
        // robotSelect 3 matches the fourth prefab, Bomber.
        p.robotSelect = 3;
        p.boom = 50;
        DataManager.Save();
        GameObject[] robots = new[] { "Proto", "Speed", "Heavy", "Bomber" }.Select(n => Scene.Prefab("Robots/" + n, go => go.tag = "Player")).ToArray();
        GameObject world = Scene.Object("Base");
        Scene.Add<PlayerStatusUIView>("Canvas", world, "Canvas");
        Scene.Add<CharacterPanel>("CharacterPanel", world);
        Scene.Add<Inventory>("Inventory", world);
        GameObject window = Scene.Object("TeleportWindow_Root", world);
        foreach (string name in new[] { "CharacterStateWindow_Root", "battleKebinMesh", "Joystick" }) Scene.Object(name, world);
        Transform start = Scene.Object("StartPoint", world).transform;
        start.position = new Vector3(5, 0, 5);
        GameObject baseObject = Scene.Object("TeleportBase", world);
        // The object is inactive, so TeleportBase's Awake waits until the robots and start point
        // are assigned below.
        baseObject.SetActive(false);
        TeleportBase teleport = baseObject.AddComponent<TeleportBase>();
        teleport.robots = robots;
        teleport.startPoint = start;
        Scene.Fill(teleport);
        baseObject.SetActive(true);
        Scene.Run(2f);

        // The chosen robot is spawned at the start point. Its bomb slot is filled up to the limit,
        // and the rest stays in stock.
        GameObject robot = GameObject.Find("Bomber(Clone)");
        Assert.Equal(start.position, robot.transform.position);
        Assert.Equal((p.currentLimitBoomEx, 50 - p.currentLimitBoomEx), (p.currentBoomEx, p.boom));

        Collider body = robot.AddComponent<Collider>();
        // The robot leaves the base trigger and re-enters it, which opens the teleport window.
        Scene.Send(baseObject, "OnTriggerExit", body);
        Scene.Send(baseObject, "OnTriggerEnter", body);
        Assert.True(window.activeSelf);

        // Teleporting goes back to town, scene 44, saving the bomb stock.
        teleport.TelePortGoVillage();
        Scene.Run(2f);
        Assert.Equal(44, Scenes.GetActiveScene().buildIndex);
        Assert.Equal(p.boom, PlayerPrefs.GetInt("boom"));
    }

    [Fact]
    public void OneBgmManagerKeepsTheMusicPlayingAcrossSceneLoads()
    {
        AudioClip townMusic = new AudioClip { name = "town" }, fieldMusic = new AudioClip { name = "field" };
        // Each call builds a BGM object with its own source and manager, then runs a frame.
        AudioSource Music(AudioClip clip)
        {
            GameObject go = Scene.Object("BGM");
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            go.AddComponent<BGMManager>();
            Host.Frame();
            return source;
        }
        AudioSource playing = Music(townMusic);

        // The first manager stays alive through the load of scene 1.
        Scenes.LoadScene(1);
        Host.Frame();
        // A second manager with the same clip is removed, and the first source keeps playing.
        Music(townMusic);
        Assert.Single(Scene.Live<BGMManager>());
        Assert.True(playing.isPlaying);

        // A manager with a new clip is also removed, but it hands its clip to the surviving
        // source, which keeps playing.
        Music(fieldMusic);
        Assert.Single(Scene.Live<BGMManager>());
        Assert.Same(fieldMusic, playing.clip);
        Assert.True(playing.isPlaying);
    }
}
