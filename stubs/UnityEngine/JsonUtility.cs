// Stand-in for UnityEngine.JsonUtility (ToJson, FromJsonOverwrite): an object's serialized fields,
// the public ones not marked [NonSerialized], as JSON (enums as numbers, an unset text as ""),
// through System.Text.Json.
// References to engine objects (sprites, components ...) are left out: outside the engine there is
// no instance id to keep.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            var json = new JsonObject();
            foreach (FieldInfo f in SerializedFields(obj.GetType()))
                json[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj) ?? (f.FieldType == typeof(string) ? "" : null), f.FieldType, options);
            return json.ToJsonString();
        }

        /// <summary>Sets the object's serialized fields that the JSON names; the others keep their values.</summary>
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            JsonObject values = JsonNode.Parse(json).AsObject();
            foreach (FieldInfo f in SerializedFields(objectToOverwrite.GetType()))
                if (values.TryGetPropertyValue(f.Name, out JsonNode value))
                    f.SetValue(objectToOverwrite, value.Deserialize(f.FieldType, options));
        }

        // A script's own fields, down to (not into) the engine's MonoBehaviour or ScriptableObject.
        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !typeof(Object).IsAssignableFrom(f.FieldType))
                        yield return f;
        }
    }
}
