/*
 * Runs PlayerData through a full DataManager save, clear and load. Every progress field gets a
 * distinct value, is written, wiped and read back, and the base and total stats must then be
 * rebuilt from the level's table row and the chosen robot. Other tests cover a fresh install with
 * nothing saved, each robot's base stats, and quest counts that persist only once finished. Each
 * test takes the PlayerData returned by World.Boot and reads its results from that same object
 * after Load.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
    // Worked out by Load or used only in a battle, so not saved.
    static readonly string[] NotSaved = { "currentHealth", "currentMaxHealth", "currentMaxStamina", "currentLimitBoomEx",
        "currentLimitBulletEx", "repairsGold", "monsterCountNum", "monsterCountMax", "prabCountNum", "prabCountMax",
        "gemBoxCountNum", "gemBoxCountMax", "trapCountNum", "trapCountMax" };

    /// <summary>
    /// Public fields are found by reflection, so a field newly added to PlayerData joins the round
    /// trip test automatically and fails it unless Save stores it, its name starts with base or
    /// total, or it is listed in NotSaved.
    /// </summary>
    static FieldInfo[] SavedFields()
    {
        return typeof(PlayerData).GetFields().Where(f => !NotSaved.Contains(f.Name)
            && !f.Name.StartsWith("base") && !f.Name.StartsWith("total")).ToArray();
    }

    [Fact]
    public void SaveThenLoadBringsBackEveryProgressFieldAndRebuildsTheStats()
    {
        PlayerData p = World.Boot();
        FieldInfo[] fields = SavedFields();
        for (int i = 0; i < fields.Length; i++)
        {
            FieldInfo f = fields[i];
            // The value depends on the field's index, so a field restored into the wrong slot
            // fails: with i = 3 an int gets 103, a float 103.5f, a string "text 3", and any other
            // type a one-element array {103}.
            if (f.FieldType == typeof(int)) f.SetValue(p, 100 + i);
            else if (f.FieldType == typeof(float)) f.SetValue(p, 100 + i + 0.5f);
            else if (f.FieldType == typeof(string)) f.SetValue(p, "text " + i);
            else f.SetValue(p, new[] { 100 + i });
        }
        // These three are set after the loop so Load has usable inputs: level 5 has a table row,
        // robot 2 is the one the stat checks below assume, and the quest chosen is one with
        // questSave 0.
        p.playerLevel = 5;
        p.robotSelect = 2;
        p.questLevel = World.Data.QuestData.FindIndex(q => q.questSave == 0);
        // The snapshot is taken after the overrides, so the compared values are the ones just set.
        object[] saved = fields.Select(f => f.GetValue(p)).ToArray();

        DataManager.Save();
        World.ClearPlayerData();
        DataManager.Load();

        for (int i = 0; i < fields.Length; i++)
            Assert.True(Equals(saved[i], fields[i].GetValue(p)) || fields[i].FieldType == typeof(int[]) && ((int[])saved[i])[0] == p.dungonComplete[0],
                fields[i].Name + " came back as " + fields[i].GetValue(p));
        EquipmentData.PlayerState row = World.Data.PlayerData[5];
        // Robot 2 adds a tenth of the row's health, cut to int: a row health of 200 gives
        // baseHealth 220.
        Assert.Equal(row.health + (int)(row.health * 0.1f), p.baseHealth);
        Assert.Equal(p.baseHealth + p.upHealth, p.totalHealth);
        // Robot 2's base speed is 9.0 and each upSpeed point adds 0.1, so upSpeed 10 would give
        // 10.0.
        Assert.Equal(9.0f + p.upSpeed * 0.1f, p.totalSpeed);
        Assert.Equal(row.attack + p.upAttack, p.totalAttack);
        // The encrypted keys are not kept in plain text.
        Assert.False(PlayerPrefs.HasKey("PlayerGold"));
    }

    [Fact]
    public void AFreshInstallLoadsTheFirstRobotAtTheFirstLevel()
    {
        PlayerData p = World.Boot();

        // Nothing has been saved, so Load must fall back to level 1 with row 1's stats unchanged
        // and speed 11, the same values robot 0 has in the next test.
        DataManager.Load();

        Assert.Equal(1, p.playerLevel);
        Assert.Equal(World.Data.PlayerData[1].health, p.totalHealth);
        Assert.Equal(World.Data.PlayerData[1].stamina, p.totalStamina);
        Assert.Equal(11.0f, p.totalSpeed);
        Assert.Equal(new[] { 0 }, p.dungonComplete);
    }

    [Fact]
    public void EachRobotHasItsOwnBaseStats()
    {
        World.Boot();
        EquipmentData.PlayerState row = World.Data.PlayerData[3];
        int h = row.health, s = row.stamina;
        // One tuple per robot, indexed by robotSelect. For h = 200 and s = 50: robot 1 has 180
        // health and speed 15, robot 2 has 220 health, 60 stamina and speed 9, and robot 3 has 55
        // stamina and speed 12.
        var expected = new[] {
            (h, s, 11.0f),
            (h - (int)(h * 0.1f), s, 15.0f),
            (h + (int)(h * 0.1f), s + (int)(s * 0.2f), 9.0f),
            (h, s + (int)(s * 0.1f), 12.0f) };
        for (int robot = 0; robot < 4; robot++)
        {
            // Each robot boots a fresh World so no value from the previous robot carries over;
            // Save then Load must rebuild the base stats from level 3 and the robot.
            PlayerData p = World.Boot();
            p.playerLevel = 3;
            p.robotSelect = robot;
            DataManager.Save();

            DataManager.Load();

            Assert.Equal(expected[robot], (p.baseHealth, p.baseStamina, p.baseSpeed));
        }
    }

    [Fact]
    public void AQuestThatSavesOnlyWhenFinishedRestartsItsCountUntilThen()
    {
        PlayerData p = World.Boot();
        // The quest must save only when finished and need more than one count, so a count of 1 is
        // a partial one.
        int level = World.Data.QuestData.FindIndex(q => q.questSave == 1 && q.questCount > 1);
        p.questLevel = level;
        p.questCount = 1;
        DataManager.Save();
        DataManager.Load();
        // A partial count on such a quest comes back as 0.
        Assert.Equal(0, p.questCount);

        p.questCount = World.Data.QuestData[level].questCount;
        DataManager.Save();
        DataManager.Load();
        // Once the count reaches the quest's full questCount it survives the round trip.
        Assert.Equal(World.Data.QuestData[level].questCount, p.questCount);
    }
}
