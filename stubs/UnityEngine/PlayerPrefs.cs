// Stand-in of the Unity engine: PlayerPrefs, kept in a file whose path is a setting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "playerprefs.txt");

        // The file the values persist in (PLAYERPREFS_FILE, else one in the user's data folder).
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                values = null;
            }
        }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(path))
                    {
                        foreach (string[] f in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(f => f.Length == 3))
                        {
                            values[f[0]] = f[1] == "int" ? (object)int.Parse(f[2]) : f[2].Replace("\\n", "\n");
                        }
                    }
                }
                return values;
            }
        }

        static void Set(string key, object value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            // Each set rewrites the whole file at once, unlike Unity, which keeps changes in
            // memory until PlayerPrefs.Save or the application quits.
            File.WriteAllLines(path, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t"
                + p.Value.ToString().Replace("\n", "\\n")));
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }
    }
}
