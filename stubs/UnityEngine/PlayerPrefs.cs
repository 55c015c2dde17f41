// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): values kept in a JSON file (FilePath).
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static string filePath = Path.Combine(Path.GetTempPath(), "unity-standin-playerprefs.json");
        private static Dictionary<string, string> values;

        /// <summary>Where the values live; setting it reads that file.</summary>
        public static string FilePath
        {
            get { return filePath; }
            set { filePath = value; values = null; }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(filePath)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(filePath))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        private static void Set(string key, char type, string value)
        {
            Values[key] = type + value;
            // The whole file is written on every set; Unity keeps changes in memory and writes
            // them to disk on Save or when the application quits.
            Save();
        }

        private static string Get(string key, char type)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
        }

        public static void SetInt(string key, int value) { Set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, 's', value); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v = Get(key, 'i');
            return v != null ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string v = Get(key, 'f');
            return v != null ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(filePath, JsonSerializer.Serialize(Values));
        }
    }
}
