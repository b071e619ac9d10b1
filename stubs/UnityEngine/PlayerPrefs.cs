// Stand-in for Unity's PlayerPrefs: values kept in memory; Save writes them, each with its type, to PlayerPrefs.txt (in the working folder unless FilePath names another), Load reads them back.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

        /// <summary>The file Save writes and Load reads; null for PlayerPrefs.txt in the working folder.</summary>
        public static string FilePath { get; set; }

        static string SavePath { get { return FilePath ?? Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt"); } }

        static T Get<T>(string key, T defaultValue) { return s_values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { s_values[key] = value; }
        public static void SetFloat(string key, float value) { s_values[key] = value; }
        public static void SetString(string key, string value) { s_values[key] = value; }
        public static bool HasKey(string key) { return s_values.ContainsKey(key); }
        public static void DeleteKey(string key) { s_values.Remove(key); }
        public static void DeleteAll() { s_values.Clear(); }

        /// <summary>A line a value: key, type (int, float or string) and value, tab-separated, with \\, \t, \n and \r escaped.</summary>
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> pair in s_values)
            {
                string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
                string value = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                sb.Append(Escape(pair.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
            }
            File.WriteAllText(SavePath, sb.ToString());
        }

        /// <summary>Replaces the values with those the file holds (none if there is no file).</summary>
        public static void Load()
        {
            s_values.Clear();
            if (!File.Exists(SavePath)) return;
            foreach (string line in File.ReadAllLines(SavePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Regex.Unescape(parts[0]), value = Regex.Unescape(parts[2]);
                if (parts[1] == "int") s_values[key] = int.Parse(value, CultureInfo.InvariantCulture);
                else if (parts[1] == "float") s_values[key] = float.Parse(value, CultureInfo.InvariantCulture);
                else s_values[key] = value;
            }
        }

        static string Escape(string text) { return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
    }
}
