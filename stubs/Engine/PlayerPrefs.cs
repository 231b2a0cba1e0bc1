// Stand-in for the Unity engine: PlayerPrefs kept in a text file, one key a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Each key keeps the type it was set with; reading it as another type gives the default.
    /// Every change is written to the file at once.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, KeyValuePair<char, string>> values;
        private static string file = "PlayerPrefs.txt";

        /// <summary>
        /// The file the preferences are kept in; set before the first use.
        /// </summary>
        internal static string FilePath
        {
            get { return file; }
            set
            {
                file = value;
                values = null;
            }
        }

        public static void SetString(string key, string value)
        {
            Set(key, 's', value);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, 's') ?? defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value = Get(key, 'i');
            return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string value = Get(key, 'f');
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        private static Dictionary<string, KeyValuePair<char, string>> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, KeyValuePair<char, string>>();
                    if (File.Exists(file))
                    {
                        foreach (string line in File.ReadAllLines(file))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length == 3)
                            {
                                values[Unescape(parts[1])] = new KeyValuePair<char, string>(parts[0][0], Unescape(parts[2]));
                            }
                        }
                    }
                }
                return values;
            }
        }

        private static string Get(string key, char type)
        {
            if (Values.TryGetValue(key, out KeyValuePair<char, string> entry) && entry.Key == type)
            {
                return entry.Value;
            }
            return null;
        }

        private static void Set(string key, char type, string value)
        {
            Values[key] = new KeyValuePair<char, string>(type, value ?? string.Empty);
            StringBuilder text = new StringBuilder();
            foreach (KeyValuePair<string, KeyValuePair<char, string>> entry in values)
            {
                text.Append(entry.Value.Key).Append('\t').Append(Escape(entry.Key)).Append('\t').Append(Escape(entry.Value.Value)).Append('\n');
            }
            // Each Set rewrites the whole file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllText(file, text.ToString());
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
        }

        private static string Unescape(string s)
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    result.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
                }
                else
                {
                    result.Append(s[i]);
                }
            }
            return result.ToString();
        }
    }
}
