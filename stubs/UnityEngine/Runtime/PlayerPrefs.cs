// Stand-in for UnityEngine's PlayerPrefs: saved values in a plain key=value file whose path is the
// GAME_PREFS setting (default prefs.txt in the current folder), read on first use and written on
// each Set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_values;
        private static string s_path;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_values == null)
                {
                    s_path = Environment.GetEnvironmentVariable("GAME_PREFS");
                    if (string.IsNullOrEmpty(s_path))
                    {
                        s_path = "prefs.txt";
                    }
                    s_values = new Dictionary<string, string>();
                    if (File.Exists(s_path))
                    {
                        foreach (string line in File.ReadAllLines(s_path))
                        {
                            int eq = line.IndexOf('=');
                            if (eq > 0)
                            {
                                s_values[line.Substring(0, eq)] = line.Substring(eq + 1);
                            }
                        }
                    }
                }
                return s_values;
            }
        }

        public static int GetInt(string key, int defaultValue)
        {
            string text;
            int value;
            if (Values.TryGetValue(key, out text) && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
            // Unity writes prefs to disk only on Save or when the application quits; here each
            // SetInt rewrites the whole file straight away.
            Save();
        }

        private static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                sb.Append(pair.Key).Append('=').Append(pair.Value).Append('\n');
            }
            File.WriteAllText(s_path, sb.ToString());
        }
    }
}
