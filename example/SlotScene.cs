// The "SlotMachine" scene with UserData, and the slot lobby with Lobby. Their labels are TextMeshes
// and IMGUI, so each word of theirs prints the TextMeshes that changed and what the lobby drew.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SlotScene
{
    static readonly Dictionary<TextMesh, string> meshes = new Dictionary<TextMesh, string>();
    static string drawn, scene, window;

    /// <summary>The chip shop of the "SlotMachine" scene; its buy buttons and XButtonProcess are words, "close" the message's OK.</summary>
    public static void Build()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("SlotMachine");
        Host.Frame();
        VegasSlots machine = Scene.Add<VegasSlots>("SlotMachine", tag: "CameraRoot");
        machine.isOpenWindow = true;
        GameObject shop = Scene.Object("UserData");
        shop.SetActive(false);
        Shop(shop);
        shop.SetActive(true);
        SlotMachineLanguage language = Scene.Object("SlotMachineLanguage").AddComponent<SlotMachineLanguage>();
        language.tMesh = Enumerable.Range(0, 3).Select(i => Scene.Object("tMesh" + i, language.gameObject).AddComponent<TextMesh>()).ToArray();
        // The shop window, which the machine (not in this code) shows while its isOpenWindow is set, holds the shop's buttons.
        GameObject window = Scene.Object("ShopWindow");
        foreach (string handler in new[] { "RespawnItemSaleButton", "BattleTicketSaleButton", "TicketSaleButton", "TopazSaleButton", "XButtonProcess" })
        {
            Scene.Sit(handler, window);
            Scene.Words[handler] = arg => { window.SetActive(machine.isOpenWindow); Scene.Click(handler); Scene.Run(); View(); if (handler == "XButtonProcess") Saved(); };
        }
        Scene.Words["close"] = arg => shop.GetComponent<UserData>().cuationWindow.SetActive(false);
        Scene.Run(0.1f);
        View();
    }

    /// <summary>The slot lobby; "Collect", "&lt;", "&gt;" and "Level N" (the N-th level icon) click its IMGUI buttons.</summary>
    public static void BuildLobby()
    {
        Scene.Object("Camera", tag: "CameraRoot");
        Lobby lobby = Scene.Object("Lobby").AddComponent<Lobby>();
        lobby.userDataPrefab = Scene.Prefab("UserData", Shop);
        lobby.slotData = new[] { (0, "SlotMachine"), (3, "SlotMachine2"), (5, "SlotMachine3"), (7, "SlotMachine4"), (9, "SlotMachine5"), (0, "") }
            .Select((s, i) => new LevelInfo { Icon = new Texture { name = s.Item2 == "" ? "ComingSoon Logo" : "Level" + (i + 1) + " Logo" }, sceneName = s.Item2, levelToUnlock = s.Item1 }).ToArray();
        lobby.buttonSize = new Vector2(100, 100);
        lobby.lockTexture = new Texture { name = "lock" };
        lobby.lockSize = new Vector2(40, 40);
        lobby.collectionAmount = 500;
        lobby.hoursBetweenCollection = 2;
        float group = 5 * lobby.buttonSize.x + 30, middle = 90 + (lobby.buttonSize.y + 10) / 2;
        Scene.Words["Collect"] = arg => Press(lobby, 85, Screen.height - 62);
        Scene.Words["<"] = arg => Press(lobby, 95, middle);
        Scene.Words[">"] = arg => Press(lobby, Screen.width - 95, middle);
        for (int i = 0; i < lobby.slotData.Length; i++)
        {
            int n = i;
            Scene.Words["Level " + (i + 1)] = arg =>
            {
                float page = (float)typeof(Lobby).GetField("pageNumber", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(lobby);
                Press(lobby, Screen.width / 2 - group / 2 + 105 * n + 5 - (group - 5) * page + 50, 95 + 50);
            };
        }
        Scene.Run(0.3f);
        View();
    }

    /// <summary>The shop's objects and prices, as the scene (or the UserData prefab) holds them.</summary>
    static void Shop(GameObject go)
    {
        UserData u = go.AddComponent<UserData>();
        u._sSource = go.AddComponent<AudioSource>();
        u.coinText = Scene.Object("coinText", go).AddComponent<TextMesh>();
        u.levelText = Scene.Object("levelText", go).AddComponent<TextMesh>();
        u.expText = Scene.Object("expText", go).AddComponent<TextMesh>();
        u.expBar = Scene.Object("expBar", go).AddComponent<SpriteRenderer>();
        u.audioInfo = new[] { new AudioInfo { clipName = "coins", audioVolume = 1, audioClip = new AudioClip { name = "coins" } } };
        (u.respawnChip, u.battleticketChip, u.ticketChip, u.topazChip) = (100, 150, 200, 300);
        Scene.Fill(u);
        u.cuationText.AddComponent<Text>();
        u.cuationText.transform.SetParent(u.cuationWindow.transform, false);
        u.cuationWindow.SetActive(false);
    }

    /// <summary>Moves the pointer to (x, y) from the top left, clicks there and prints what shows.</summary>
    static void Press(Lobby lobby, float x, float y)
    {
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Host.Click(new Vector2(x, y));
        Scene.Run(0.1f);
        View();
    }

    /// <summary>Prints the TextMeshes that changed, what the IMGUI drew, the slot window and the scene.</summary>
    static void View()
    {
        foreach (TextMesh t in Scene.Live<TextMesh>().Where(t => t.gameObject.activeInHierarchy))
            if (!meshes.TryGetValue(t, out string old) || old != t.text)
                Console.WriteLine($"  {t.name}: {meshes[t] = t.text}");
        string now = string.Join(" | ", Host.Drawn);
        if (now != "" && now != drawn) Console.WriteLine("  lobby: " + now);
        drawn = now;
        VegasSlots slots = Scene.Live<VegasSlots>().FirstOrDefault();
        if (slots != null && window != (window = "slot window open: " + slots.isOpenWindow)) Console.WriteLine("  " + window);
        if (scene != (scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)) Console.WriteLine("  scene: " + scene);
    }

    static void Saved()
    {
        Console.WriteLine($"  saved: chips {PlayerPrefs.GetInt("playerChip")}, books {PlayerPrefs.GetInt("respawnbook")}, battle tickets {PlayerPrefs.GetInt("battleticket")}, tickets {PlayerPrefs.GetInt("ticket")}, topaz {PlayerPrefs.GetInt("gemTopas")}");
    }
}
