// Stand-in for UnityEngine.PlayerPrefs (Unity engine): kept in Application.persistentDataPath/playerprefs.txt, one "type<TAB>key<TAB>value" a line.
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        static string FilePath { get { return Application.persistentDataPath + "/playerprefs.txt"; } }

        static Dictionary<string, object> Values
        {
            get
            {
                var path = FilePath;
                if (loadedFrom != path)
                {
                    loadedFrom = path;
                    values.Clear();
                    if (File.Exists(path))
                        foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
                        {
                            var parts = line.Split('\t');
                            if (parts.Length != 3)
                                continue;
                            var value = Unescape(parts[2]);
                            values[Unescape(parts[1])] = parts[0] == "i" ? (object)int.Parse(value) : value;
                        }
                }
                return values;
            }
        }

        /// <summary>
        /// Every SetInt or SetString rewrites the whole file at once; Unity keeps changes in memory
        /// and writes them on PlayerPrefs.Save or when the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            var sb = new StringBuilder();
            foreach (var pair in values)
                sb.Append(pair.Value is int ? "i" : "s").Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.ToString())).Append('\n');
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }
}
