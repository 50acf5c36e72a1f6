using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
    /// scene: what an earlier test left, in its scene or kept across loads, is gone.
    /// </summary>
    public static PlayerData Boot()
    {
        Clear();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Host.Frame();
        Scene.Boot();
        PlayerPrefs.DeleteAll();
        ClearPlayerData();
        return PlayerData.Instance;
    }

    /// <summary>
    /// Removes the scene roots but the DataManager's and those in <paramref name="keep"/> (twice: a
    /// script may place something in its last frame).
    /// </summary>
    public static void Clear(ICollection<GameObject> keep = null)
    {
        for (int i = 0; i < 2; i++)
        {
            foreach (GameObject go in Host.Objects.Where(g => g.transform.parent == null && g.GetComponent<DataManager>() == null && (keep == null || !keep.Contains(g))).ToArray())
                UnityEngine.Object.Destroy(go);
            Host.Frame();
        }
    }

    public static void ClearPlayerData()
    {
        foreach (FieldInfo f in typeof(PlayerData).GetFields())
            f.SetValue(PlayerData.Instance, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        PlayerData.Instance.dungonComplete = new int[1];
    }

    public static EquipmentData Data { get { return DataManager.Instance.eData; } }
}
