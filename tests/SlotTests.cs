/*
 * Tests the slot-machine chip shop (UserData) and the slot lobby (Lobby). Build wires a UserData
 * by hand with its audio, text meshes, a one-clip sound table and four chip prices, and Scene.Fill
 * supplies the remaining objects. Shop places it beside a VegasSlots rig whose window is open and
 * activates it only once wired. Lobby builds a Lobby with a UserData prefab, icons, unlock levels
 * and collection settings. Click moves the pointer and clicks together, and chips, items and
 * experience are seeded and checked through PlayerPrefs.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The slot-machine scene's chip shop (UserData) and the slot lobby (Lobby).</summary>
public class SlotTests : IDisposable
{
    /// <summary>
    /// Each test gets a fresh World, so PlayerPrefs set in one test don't leak into the next.
    /// </summary>
    public SlotTests() { World.Boot(); }

    /// <summary>The shop's objects and prices on go, as the "SlotMachine" scene or the UserData prefab holds them.</summary>
    static UserData Build(GameObject go)
    {
        UserData u = go.AddComponent<UserData>();
        u._sSource = go.AddComponent<AudioSource>();
        u.coinText = new GameObject("coinText").AddComponent<TextMesh>();
        u.levelText = new GameObject("levelText").AddComponent<TextMesh>();
        u.expText = new GameObject("expText").AddComponent<TextMesh>();
        u.expBar = new GameObject("expBar").AddComponent<SpriteRenderer>();
        // SetParent with false keeps each child's local transform unchanged under the shop object.
        foreach (Component c in new Component[] { u.coinText, u.levelText, u.expText, u.expBar }) c.transform.SetParent(go.transform, false);
        // The sound played when coins are added is this clip, named "coins" so AddCoins can be
        // checked by name.
        u.audioInfo = new[] { new AudioInfo { audioVolume = 1, audioClip = new AudioClip { name = "coins" } } };
        (u.respawnChip, u.battleticketChip, u.ticketChip, u.topazChip) = (100, 150, 200, 300);
        Scene.Fill(u);
        u.cuationText.AddComponent<Text>();
        u.cuationWindow.SetActive(false);
        return u;
    }

    /// <summary>The shop beside the slot machine, after its first frame.</summary>
    static UserData Shop()
    {
        // The shop's bSlots is expected to be this VegasSlots: closing the shop clears its
        // isOpenWindow.
        new GameObject("SlotMachine") { tag = "CameraRoot" }.AddComponent<VegasSlots>().isOpenWindow = true;
        GameObject go = new GameObject("UserData");
        // On an inactive object, Unity defers Awake until activation, so UserData starts only
        // after every field has been wired.
        go.SetActive(false);
        UserData u = Build(go);
        go.SetActive(true);
        Host.Frame();
        return u;
    }

    static void Load(string scene)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
        Host.Frame();
    }

    public void Dispose()
    {
        Input.mousePosition = Vector3.zero;
    }

    [Fact]
    public void TheChipShopShowsWhatIsSavedSellsForChipsAndSavesOnClose()
    {
        Application.systemLanguage = SystemLanguage.English;
        PlayerPrefs.SetInt("playerChip", 250);
        PlayerPrefs.SetInt("respawnbook", 1);
        PlayerPrefs.SetInt("Experience", 500);
        UserData u = Shop();
        Text message = u.cuationText.GetComponent<Text>();
        // Experience 500 of 2,000 gives a bar scale of 500 / 2000 = 0.25.
        Assert.Equal(("250", "1", "500 / 2,000", 0.25f), (u.coinText.text, u.levelText.text, u.expText.text, u.expBar.transform.localScale.x));

        u.RespawnItemSaleButton();
        u.TicketSaleButton();
        // 250 chips buy the respawn book for 100, leaving 150; the ticket costs 200, so it is
        // refused and the count stays 0.
        Assert.Equal((150, 2, 0, "150"), (u.coins, u.respawnbook, u.ticket, u.coinText.text));
        Assert.Equal(("I bought a book of R.", true), (message.text, u.cuationWindow.activeSelf));

        u.cuationWindow.SetActive(false);
        u.TopazSaleButton();
        // Topaz at 300 is refused with 150 chips, and the message says so.
        Assert.Equal((150, 0, "There is a shortage of chips."), (u.coins, u.topaz, message.text));

        // Closing writes chips and items back to PlayerPrefs.
        u.XButtonProcess();
        Assert.False(u.bSlots.isOpenWindow);
        Assert.Equal((150, 2), (PlayerPrefs.GetInt("playerChip"), PlayerPrefs.GetInt("respawnbook")));
    }

    [Fact]
    public void QuittingSavesOnlyInTheSlotMachineScene()
    {
        PlayerPrefs.SetInt("playerChip", 500);
        Load("Lobby");
        UserData u = Shop();
        u.BattleTicketSaleButton();
        // In the lobby scene quitting saves nothing, so the 150-chip ticket purchase is lost and
        // 500 stays stored.
        u.OnApplicationQuit();
        Assert.Equal(500, PlayerPrefs.GetInt("playerChip"));

        Load("SlotMachine");
        Shop().BattleTicketSaleButton();
        Application.Quit();
        Host.Frame();
        // In the SlotMachine scene a real quit saves: 500 - 150 = 350 chips and one battle ticket.
        Assert.Equal((350, 1), (PlayerPrefs.GetInt("playerChip"), PlayerPrefs.GetInt("battleticket")));
    }

    [Fact]
    public void AddCoinsCountsTheShownCoinsUpToTheNewTotal()
    {
        UserData u = Shop();

        // With the second argument true, the shown total counts up over time: halfway through,
        // after 0.5 s, it is between 40 and 60, and it reaches 100 by 1.5 s.
        u.AddCoins(100, true, 10);
        Scene.Run(0.5f);
        Assert.InRange(float.Parse(u.coinText.text), 40, 60);
        Assert.Equal("coins", u.GetComponent<AudioSource>().clip.name);
        Scene.Run(1f);
        Assert.Equal("100", u.coinText.text);

        // With false the text jumps straight to the new total of 150.
        u.AddCoins(50, false, 0);
        Assert.Equal("150", u.coinText.text);
    }

    // The lobby as the slot lobby scene holds it: the camera rig, a UserData prefab, the level icons (the last one
    // "ComingSoon Logo"), buttons 100 wide, 500 chips every 2 hours.
    static Lobby Lobby(params int[] unlockAt)
    {
        new GameObject("Camera") { tag = "CameraRoot" };
        Lobby lobby = new GameObject("Lobby").AddComponent<Lobby>();
        lobby.userDataPrefab = Scene.Prefab("UserData", go => Build(go));
        // The icon for the last level is named "ComingSoon Logo", the others Level1, Level2 and so
        // on; level i loads scene Slot(i+1).
        lobby.slotData = unlockAt.Select((level, i) => new LevelInfo
        {
            Icon = new Texture { name = i == unlockAt.Length - 1 ? "ComingSoon Logo" : "Level" + (i + 1) },
            sceneName = "Slot" + (i + 1),
            levelToUnlock = level,
        }).ToArray();
        lobby.buttonSize = new Vector2(100, 100);
        lobby.lockTexture = new Texture { name = "lock" };
        lobby.collectionAmount = 500;
        lobby.hoursBetweenCollection = 2;
        // Running 0.2 s lets the lobby start and draw once before the test looks at Host.Drawn.
        Scene.Run(0.2f);
        return lobby;
    }

    // Clicks the screen at (x, y) from the top left, with the pointer there.
    static void Click(float x, float y)
    {
        // Input.mousePosition counts y from the bottom, so the top-left y is flipped before the
        // host click.
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Host.Click(new Vector2(x, y));
        Host.Frame();
        Host.Frame();
    }

    // The level icon i on page 0, laid out as Lobby does: a 530-wide group centred at y 90.
    static void ClickIcon(int i) { Click(Screen.width / 2 - 265 + 105 * i + 55, 145); }

    [Fact]
    public void TheLobbyMakesItsUserDataAndPaysTheCollectionOnceAWhile()
    {
        Lobby lobby = Lobby(0);
        UserData u = lobby.userData.GetComponent<UserData>();
        Assert.Equal("UserData(Clone)", lobby.userData.name);
        // A stored "0" means no collection has been taken yet, so the collect button is drawn.
        Assert.Equal("0", PlayerPrefs.GetString("LastCollection"));
        Assert.Contains("Collect", Host.Drawn);

        // The second click hits the same spot after the button is gone, so only one payout of 500
        // is made.
        Click(85, Screen.height - 62);
        Click(85, Screen.height - 62);

        Assert.Equal((500, "500"), (u.coins, u.coinText.text));
        Assert.DoesNotContain("Collect", Host.Drawn);
        // Right after collecting, the countdown starts just under the 2-hour window.
        Assert.StartsWith("01 : 59 : 5", Host.Drawn.First());
        // LastCollection holds DateTime.ToBinary as text; it must be within 10 seconds of now.
        Assert.InRange(DateTime.Now - DateTime.FromBinary(long.Parse(PlayerPrefs.GetString("LastCollection"))), TimeSpan.Zero, TimeSpan.FromSeconds(10));
    }

    [Fact]
    public void ALobbyReusesTheUserDataAnEarlierSceneLeft()
    {
        UserData left = Shop();
        // Giving the earlier shop the clone name lets the lobby find and keep it instead of making
        // a second one.
        left.name = "UserData(Clone)";

        Assert.Same(left.gameObject, Lobby(0).userData);
        Assert.Single(Host.Objects, g => g.GetComponent<UserData>() != null);
    }

    [Fact]
    public void TheCountdownShowsTheTimeLeftInTheCollectionWindow()
    {
        // Inactive, so the lobby's start-up code never runs and only GetTimeStamp is exercised.
        GameObject go = new GameObject("Lobby");
        go.SetActive(false);
        Lobby lobby = go.AddComponent<Lobby>();
        lobby.hoursBetweenCollection = 2;

        // The expected text is one second under the plain difference: 2 h minus 0:10:05 is
        // 1:49:55, shown as 01 : 49 : 54; at exactly the window's end the text is pinned as 0-1 :
        // 59 : 59.
        Assert.Equal("01 : 49 : 54", lobby.GetTimeStamp(new TimeSpan(0, 10, 5)));
        Assert.Equal("00 : 00 : 09", lobby.GetTimeStamp(new TimeSpan(1, 59, 50)));
        Assert.Equal("0-1 : 59 : 59", lobby.GetTimeStamp(new TimeSpan(2, 0, 0)));

        lobby.hoursBetweenCollection = 24;
        Assert.Equal("20 : 49 : 54", lobby.GetTimeStamp(new TimeSpan(3, 10, 5)));
    }

    [Fact]
    public void AnUnlockedIconLoadsItsSceneALockedOneShowsTheLockAndItsLevel()
    {
        PlayerPrefs.SetInt("Level", 3);
        // At player level 3, icons unlocking at 3, 5 and 9 give an open first icon and a lock
        // drawn over the second; Skip(1) passes over the collect button or countdown drawn first.
        Lobby(3, 5, 9);
        Assert.Equal(new[] { "Level1", "Level2", "lock", "ComingSoon Logo" }, Host.Drawn.Skip(1).Take(4));

        // With a screen 800 wide, icon 1 is clicked at x = 400 - 265 + 105 + 55 = 295.
        ClickIcon(1);
        Assert.Contains("Level 5", Host.Drawn);
        ClickIcon(2);
        Assert.NotEqual("Slot2", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.NotEqual("Slot3", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        ClickIcon(0);
        Assert.Equal("Slot1", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ThePageButtonsPageThroughTheIcons()
    {
        // Seven icons fill more than one page; the expected text shows five per page, so page 1
        // holds Level6 and the coming-soon icon.
        Lobby(0, 0, 0, 0, 0, 0, 0);

        // The right page button sits near the right edge and the left one near the left edge, both
        // at y 145.
        Click(Screen.width - 95, 145);
        Assert.Equal(new[] { "Level6", "ComingSoon Logo" }, Host.Drawn.Skip(1).Take(2));
        Click(95, 145);
        Assert.Equal("Level1", Host.Drawn.Skip(1).First());
    }
}
