// The start: plays the Unity host's part. It builds what the game's first scene holds (the
// DataManager with its game data and the PlayerData), runs frames, loads the saved progress and
// prints the player's main numbers. "set FIELD VALUE" changes one PlayerData value and saves it,
// so the next run shows it.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        var root = new GameObject("DataManager");
        root.AddComponent<DataManager>();
        root.AddComponent<PlayerData>();
        Host.Frame();

        DataManager.Load();
        if (args.Length == 3 && args[0] == "set")
        {
            var field = typeof(PlayerData).GetField(args[1]);
            field.SetValue(PlayerData.Instance, Convert.ChangeType(args[2], field.FieldType, CultureInfo.InvariantCulture));
            DataManager.Save();
            DataManager.Load();
            Console.WriteLine($"saved {args[1]} = {args[2]}");
        }
        Host.Frame();

        PlayerData p = PlayerData.Instance;
        Console.WriteLine($"name '{p.playerName}'  robot {p.robotSelect}  level {p.playerLevel}  exp {p.currentExp}/{p.baseMaxExp}");
        Console.WriteLine($"gold {p.playerGold}  points {p.playerPoint}  chips {p.playerChip}");
        Console.WriteLine($"health {p.totalHealth}  stamina {p.totalStamina}  attack {p.totalAttack}  defence {p.totalDefence}  speed {p.totalSpeed.ToString(CultureInfo.InvariantCulture)}");
        Console.WriteLine($"oil {p.oil}  bombs {p.boom}  bullets {p.bullet}  heal kits {p.hillKit}  quest {p.questLevel} ({p.questCount})");
    }
}
