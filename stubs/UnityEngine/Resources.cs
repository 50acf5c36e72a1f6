// Stand-in for UnityEngine.Resources: a data asset is a JSON file under the build's Resources/
// folder whose "m_Script" names its class and whose other keys are that class's serialized fields;
// a Sprite, AudioClip or Texture is a blank placeholder file there (any extension); a prefab is an
// engine asset, handed in by the host with Register.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static readonly Type[] placeholders = { typeof(Sprite), typeof(AudioClip), typeof(Texture) };

        /// <summary>Returns the asset at that path (without extension), or null when there is none.</summary>
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        /// <summary>Returns the asset at that path if it is of that type, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!loaded.TryGetValue(path, out Object asset) && (asset = FromFile(path, systemTypeInstance)) != null) loaded[path] = asset;
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// For the host: hands in an engine asset (a prefab, built inactive so that none of its
        /// scripts has run) under its path. It leaves the scene; its copies start active.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            loaded[path] = asset;
            if (asset is GameObject prefab) prefab.MakeAsset();
        }

        static Object FromFile(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".json"))
            {
                string json = File.ReadAllText(file + ".json");
                string script = JsonDocument.Parse(json).RootElement.GetProperty("m_Script").GetString();
                Type dataType = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
                Object data = (Object)JsonSerializer.Deserialize(json, dataType, options);
                data.name = Path.GetFileName(path);
                return data;
            }
            string dir = Path.GetDirectoryName(file);
            if (!placeholders.Contains(type) || !Directory.Exists(dir) || !Directory.EnumerateFiles(dir, Path.GetFileName(path) + ".*").Any()) return null;
            Object blank = (Object)Activator.CreateInstance(type);
            blank.name = Path.GetFileName(path);
            return blank;
        }
    }
}
