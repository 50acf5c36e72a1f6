// Stand-in for UnityEngine.Resources: a data asset is a JSON file under the build's Resources/
// folder whose "m_Script" names its class and whose other keys are that class's serialized fields.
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

        /// <summary>Returns the asset at that path (without extension), or null when there is none.</summary>
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            string json = File.ReadAllText(file);
            string script = JsonDocument.Parse(json).RootElement.GetProperty("m_Script").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
            asset = (Object)JsonSerializer.Deserialize(json, type, options);
            asset.name = Path.GetFileName(path);
            return loaded[path] = asset;
        }
    }
}
