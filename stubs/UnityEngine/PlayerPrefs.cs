// Stand-in for UnityEngine.PlayerPrefs: ints and strings by key, kept in PlayerPrefs.json under
// Application.persistentDataPath; written by Save and when the player exits, as Unity does.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)))
                        values[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? (object)p.Value.GetInt32() : p.Value.GetString();
                AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
                return values;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static void DeleteKey(string key) { Values.Remove(key); }

        public static void Save()
        {
            if (values != null) File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }

        /// <summary>The player exits: its values are written; the next one reads them from its own data folder.</summary>
        internal static void Unload()
        {
            Save();
            values = null;
        }
    }
}
