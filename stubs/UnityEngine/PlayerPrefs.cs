// Stand-in for Unity's PlayerPrefs: every value is kept in one file, prefs.json, in the data folder
// that the GAME_DATA_DIR environment variable names (by default a "data" folder in the current one).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get { return Path.Combine(Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data", "prefs.json"); }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
                return values;
            }
        }

        public static bool HasKey(string _key) { return Values.ContainsKey(_key); }

        public static string GetString(string _key, string _default = "")
        {
            string t_value;
            return Values.TryGetValue(_key, out t_value) ? t_value : _default;
        }

        public static int GetInt(string _key, int _default = 0)
        {
            return HasKey(_key) ? int.Parse(Values[_key], CultureInfo.InvariantCulture) : _default;
        }

        public static void SetString(string _key, string _value)
        {
            Values[_key] = _value;
            // Every set writes the whole file at once, unlike Unity, which keeps changes in memory
            // until Save is called or the application quits.
            Save();
        }

        public static void SetInt(string _key, int _value) { SetString(_key, _value.ToString(CultureInfo.InvariantCulture)); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
    }
}
