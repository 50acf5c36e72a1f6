// The start: plays the Unity host's part. With no scene it builds what the game's first scene
// holds (the DataManager with its game data and the PlayerData), runs frames, loads the saved
// progress and prints the player's main numbers; "set FIELD VALUE" changes one PlayerData value
// and saves it, so the next run shows it (not what the store sells or what is bought with it).
// "SCENE [word ...]" builds that scene (Scene.cs and the scene's own file) and takes each word as
// the player's act. After the last word the app quits as the engine quits it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program
{
    // Each scene's builder is in its own file; the town also shows the inventory, the crafting
    // windows and the score objects, the field its quest objects.
    static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>
    {
        { "town", () => { TownScene.Build(); ItemsScene.Build(); CraftScene.Build(); ScoreScene.Build(); } },
        { "shop", ShopScene.Build },
        { "field", () => { int field = Field(); FieldScene.Build(field); QuestScene.Build(field); } },
        { "tutorial", QuestScene.BuildTutorial },
        { "battle", BattleScene.Build },
        { "slot", SlotScene.Build },
        { "lobby", SlotScene.BuildLobby },
        { "puzzle", PuzzleScene.Build },
        { "card", PuzzleScene.BuildCard },
    };

    // What the store sells (IAPManager: points, upgrade kits, oil): earned or bought in the game, never set.
    static readonly string[] StoreGoods = { "playerPoint", "normalKit", "oil" };
    // What is bought with them or stands for a purchase: the robots (chosen in the town once bought) and the coupon's once-per-save flags.
    static readonly string[] Bought = { "buySpeedRobot", "buyHeavyRobot", "buyBomberRobot", "robotSelect", "getPoint", "getChip", "getKit" };

    /// <summary>Field N from the start's words ("field N ..."), else 1.</summary>
    static int Field()
    {
        string[] args = Environment.GetCommandLineArgs();
        int at = Array.IndexOf(args, "field");
        return at >= 0 && at + 1 < args.Length && int.TryParse(args[at + 1], out int n) ? n : 1;
    }

    static void Main(string[] args)
    {
        Scene.Boot();
        if (args.Length > 0 && Scenes.TryGetValue(args[0], out Action build))
        {
            build();
            // "field N": N is the field, not a word.
            Scene.Play(args.Skip(args[0] == "field" && args.Length > 1 && int.TryParse(args[1], out _) ? 2 : 1));
            Quit();
            return;
        }
        var field = args.Length == 3 && args[0] == "set" ? typeof(PlayerData).GetField(args[1]) : null;
        if (args.Length == 3 && args[0] == "set" && StoreGoods.Contains(args[1]))
            Console.WriteLine($"{args[1]} is not set: the store sells it; earn it in the game (a coupon, a quest or field reward)");
        else if (args.Length == 3 && args[0] == "set" && Bought.Contains(args[1]))
            Console.WriteLine($"{args[1]} is not set: it is bought in the game (the robot shop, a coupon) and a robot is chosen in the town");
        else if (args.Length == 3 && args[0] == "set")
        {
            // A saved value is one that the game's Save writes and its Load reads back.
            object value = field == null ? null : Convert.ChangeType(args[2], field.FieldType, CultureInfo.InvariantCulture);
            if (field != null)
            {
                field.SetValue(PlayerData.Instance, value);
                DataManager.Save();
                field.SetValue(PlayerData.Instance, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                DataManager.Load();
            }
            Console.WriteLine(field != null && Equals(field.GetValue(PlayerData.Instance), value) ? $"saved {args[1]} = {args[2]}"
                : $"{args[1]} is not set: the player has no saved value of that name");
        }
        Host.Frame();

        PlayerData p = PlayerData.Instance;
        Console.WriteLine($"name '{p.playerName}'  robot {p.robotSelect}  level {p.playerLevel}  exp {p.currentExp}/{p.baseMaxExp}");
        Console.WriteLine($"gold {p.playerGold}  points {p.playerPoint}  chips {p.playerChip}");
        Console.WriteLine($"health {p.totalHealth}  stamina {p.totalStamina}  attack {p.totalAttack}  defence {p.totalDefence}  speed {p.totalSpeed.ToString(CultureInfo.InvariantCulture)}");
        Console.WriteLine($"oil {p.oil}  bombs {p.boom}  bullets {p.bullet}  heal kits {p.hillKit}  quest {p.questLevel} ({p.questCount})");
        Quit();
    }

    /// <summary>The app quits as the engine quits it: every live script gets OnApplicationQuit, then PlayerPrefs are written.</summary>
    static void Quit()
    {
        Application.Quit();
        Host.Frame();
    }
}
