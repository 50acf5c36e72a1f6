/*
 * Runs the built Example.dll as a separate dotnet process and checks its printed output across
 * successive runs that share one prefs JSON file. The file's path reaches the child through the
 * UNITY_PLAYERPREFS environment variable. Each test makes its own file, so a value saved by one
 * run is what the next run of the same test loads. The last test instead drives the town, coupon
 * and shop scenes in-process, and changes the system language while doing so. Dispose resets the
 * language after every test, because xUnit disposes each test's instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The start, run as its own process: progress saved in one run shows in the next; what the start lets a player do.</summary>
public class ExampleTests : IDisposable
{
    public void Dispose()
    {
        // The coupon test sets Korean, and Application.systemLanguage is static, so without this
        // reset later tests in the process would run in Korean.
        Application.systemLanguage = SystemLanguage.English;
    }

    /// <summary>
    /// Starts dotnet on the Example.dll beside the test assembly and passes the words through
    /// ArgumentList, so no quoting is needed. It fails the test on a non-zero exit, with stdout and
    /// stderr as the message, and otherwise returns stdout.
    /// </summary>
    static string Run(string prefs, params string[] args)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        foreach (string a in args) start.ArgumentList.Add(a);
        start.Environment["UNITY_PLAYERPREFS"] = prefs;
        using (Process process = Process.Start(start))
        {
            // Stdout is read to its end before the wait, so the child cannot block on a full pipe
            // while WaitForExit waits for it.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.True(process.ExitCode == 0, output + process.StandardError.ReadToEnd());
            return output;
        }
    }

    [Fact]
    public void AValueSavedInOneRunShowsInTheNext()
    {
        // A GUID in the name keeps parallel tests and earlier runs from sharing saved progress.
        string prefs = Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid() + ".json");

        // The trailing space stops the check from matching a longer number that starts with the
        // same digits, for example "gold 07".
        Assert.Contains("gold 0 ", Run(prefs));
        Run(prefs, "set", "playerGold", "777");
        Run(prefs, "set", "questLevel", "5");
        string next = Run(prefs);

        Assert.Contains("gold 777 ", next);
        // Only questLevel was set, so the value in parentheses is still 0.
        Assert.Contains("quest 5 (0)", next);
        File.Delete(prefs);
    }

    [Fact]
    public void TheStartSetsNothingBoughtClicksOnlyShownButtonsOfTheSceneAndShowsTheStatBars()
    {
        string prefs = Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid() + ".json");

        // Keys the start does not let a player set are refused with "is not set", and the run
        // still exits with 0; the later run shows they stayed 0.
        Assert.Contains("playerPoint is not set", Run(prefs, "set", "playerPoint", "5"));
        Assert.Contains("robotSelect is not set", Run(prefs, "set", "robotSelect", "1"));
        Assert.Contains("getPoint is not set", Run(prefs, "set", "getPoint", "1"));
        Assert.Contains("playerchip is not set: the player has no saved value", Run(prefs, "set", "playerchip", "5"));
        // Each word is a button or word of the town scene. Every refused one is reported with its
        // reason, and the rest are clicked in order.
        string town = Run(prefs, "town", "QuestCompleteEvent", "SpeedSelectButton", "XButtonEvent", "PlayerExit:39",
            "enter:James", "DialogButtonEvent", "EquipButtonEvent", "XButtonEvent", "enter:Field", "DialogButtonEvent", "StageChangeButtonEvent:39", "StageChangeButtonEvent:2");
        Assert.Contains("QuestCompleteEvent: its button is hidden", town);
        Assert.Contains("SpeedSelectButton: its button is hidden", town);
        Assert.Contains("PlayerExit:39: neither a word nor a button of this scene", town);
        Assert.Contains("EquipButtonEvent: its button is hidden (stateRoot)", town);
        Assert.Contains("StageChangeButtonEvent:39: neither a word nor a button", town);
        Assert.Contains("StageChangeButtonEvent:2: its button is hidden (fieldButton1)", town);
        // No "scene:" line means none of these clicks left the town.
        Assert.DoesNotContain("scene:", town);
        string field = Run(prefs, "field", "1", "enter:QuestNpc");
        Assert.DoesNotContain("> 1", field);
        Assert.Contains("enter:QuestNpc: neither a word nor a button", field);
        string next = Run(prefs);
        Assert.Contains("robot 0 ", next);
        Assert.Contains("points 0 ", next);
        Assert.Contains("quest 0 (0)", next);
        // Clicking SpeedButton in the shop fills the second stat bar to 0.85.
        Assert.Contains("statusImage2: fill 0.85", Run(prefs, "shop", "SpeedButton"));
        File.Delete(prefs);
    }

    [Fact]
    public void QuittingKeepsTheLobbysCollectionTimeAndTheChipsTakenToTheSlotMachine()
    {
        // A second, independent prefs file for the slot-machine run, derived from the first path.
        string prefs = Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid() + ".json"), slot = prefs + ".slot.json";

        Assert.Contains("coinText: 500", Run(prefs, "lobby", "Collect"));
        // A second Collect in the same save finds the collection time still running.
        string again = Run(prefs, "lobby", "Collect");
        Run(slot, "lobby", "Collect", "Level 1");

        // The lobby shows the remaining wait ("01 : 59") instead of paying the 500 again.
        Assert.Contains("lobby: 01 : 59", again);
        Assert.DoesNotContain("coinText: 500", again);
        // The chips collected before "Level 1" are still there in the next run on the slot file.
        Assert.Contains("chips 500", Run(slot));
        File.Delete(prefs);
        File.Delete(slot);
    }

    [Fact]
    public void TheCouponsPointsBuyARobotInTheShop()
    {
        // In-process, World.Boot returns the player data that the scenes below change.
        PlayerData p = World.Boot();
        Application.systemLanguage = SystemLanguage.Korean;
        TownScene.Build();
        Scene.Run(2f);
        Scene.Act("CouponButtonEvent");
        CouponInputProcess coupon = Scene.Live<CouponInputProcess>().Single();
        Scene.Act("type:INDI-0001-AAAA");
        Scene.Act("CheckCouponButton");
        // The coupon shows its item root with a count of 1500.
        Assert.Equal((true, "1500"), (coupon.getItemRoot.activeInHierarchy, coupon.itemCount.text));

        Scene.Act("ShopButtonEvent");
        // The shop is built on the data as World.ClearPlayerData leaves it, and the asserts still
        // read the same p.
        World.ClearPlayerData();
        ShopScene.Build();
        Host.Frame();
        Scene.Act("SpeedButton");
        Scene.Act("RobotSaleButton");

        // The speed robot is bought once and the points are spent down to 0.
        Assert.Equal((1, 0), (p.buySpeedRobot, p.playerPoint));
    }
}
