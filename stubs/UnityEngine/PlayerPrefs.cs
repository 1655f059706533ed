// Stand-in for Unity's PlayerPrefs (UnityEngine): kept in memory, persisted as JSON to the file PLAYERPREFS_FILE names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }
        static Store store;
        static string file;

        static PlayerPrefs() { if (store == null) Load(); }
        internal static void Load()
        {
            file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
            store = new Store();
            if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;
            try { store = JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) ?? new Store(); }
            catch (Exception e) { Engine.Tell("PlayerPrefs: can't read " + file + ": " + e.Message); store = new Store(); }
        }
        public static void Save()
        {
            if (string.IsNullOrEmpty(file)) return;
            try { File.WriteAllText(file, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true })); }
            catch (Exception e) { Engine.Tell("PlayerPrefs: can't write " + file + ": " + e.Message); }
        }
        static void Drop(string key) { store.ints.Remove(key); store.floats.Remove(key); store.strings.Remove(key); }

        /// <summary>
        /// Every setter writes the whole store to the file at once, while Unity keeps changes in
        /// memory until Save or application quit; with PLAYERPREFS_FILE unset, nothing is kept
        /// between runs.
        /// </summary>
        public static void SetInt(string key, int value) { Drop(key); store.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Drop(key); store.floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Drop(key); store.strings[key] = value ?? ""; Save(); }
        public static int GetInt(string key, int defaultValue = 0) { return store.ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return store.floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return store.strings.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { return store.ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key); }
    }
}
