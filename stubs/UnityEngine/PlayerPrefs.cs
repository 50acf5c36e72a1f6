// Stand-in for UnityEngine.PlayerPrefs: a key/value store of ints, floats and strings kept in one
// file (by default prefs.json under the user's unity3d folder, or the file named by the
// UNITY_PLAYERPREFS variable), read at first use and written by Save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> store;

        static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
                    "unity3d", "Game", "prefs.json");
            }
        }

        static Dictionary<string, string[]> Store
        {
            get
            {
                if (store == null)
                    store = File.Exists(FilePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath))
                        : new Dictionary<string, string[]>();
                return store;
            }
        }

        static string Get(string key, string type)
        {
            return Store.TryGetValue(key, out string[] v) && v[0] == type ? v[1] : null;
        }

        public static void SetInt(string key, int value) { Store[key] = new[] { "i", value.ToString(CultureInfo.InvariantCulture) }; }
        public static void SetFloat(string key, float value) { Store[key] = new[] { "f", value.ToString("R", CultureInfo.InvariantCulture) }; }
        public static void SetString(string key, string value) { Store[key] = new[] { "s", value ?? "" }; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, "i");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, "f");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }
        public static string GetString(string key, string defaultValue = "") { return Get(key, "s") ?? defaultValue; }

        public static bool HasKey(string key) { return Store.ContainsKey(key); }
        public static void DeleteAll() { Store.Clear(); }

        /// <summary>
        /// This class writes the file only in Save, whereas Unity also writes the prefs itself when
        /// the application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Store));
        }
    }
}
