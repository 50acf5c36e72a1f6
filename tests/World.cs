using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The objects of the game's first scene, built once as the scene would hold them.</summary>
static class World
{
    [ModuleInitializer]
    internal static void UseOwnPrefsFile()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json"));
    }

    /// <summary>
    /// Makes sure the scene objects exist, with nothing saved and a cleared PlayerData, in a fresh
    /// scene: what an earlier test left in its scene is gone.
    /// </summary>
    public static PlayerData Boot()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Host.Frame();
        Scene.Boot();
        PlayerPrefs.DeleteAll();
        ClearPlayerData();
        return PlayerData.Instance;
    }

    public static void ClearPlayerData()
    {
        foreach (FieldInfo f in typeof(PlayerData).GetFields())
            f.SetValue(PlayerData.Instance, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        PlayerData.Instance.dungonComplete = new int[1];
    }

    public static EquipmentData Data { get { return DataManager.Instance.eData; } }
}
