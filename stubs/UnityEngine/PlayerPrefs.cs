// Stand-in for the Unity engine: PlayerPrefs, kept in a file as on a phone (PLAYERPREFS_FILE, default playerprefs.txt in the working folder).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // One line per key: key TAB kind (I or S) TAB value; backslash, tab and line breaks escaped.
        static Dictionary<string, KeyValuePair<char, string>> values;
        static readonly object gate = new object();

        static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(p) ? Path.Combine(Directory.GetCurrentDirectory(), "playerprefs.txt") : p;
            }
        }

        internal static void Reload()
        {
            lock (gate) values = null;
        }

        static Dictionary<string, KeyValuePair<char, string>> Values
        {
            get
            {
                if (values != null) return values;
                var v = new Dictionary<string, KeyValuePair<char, string>>();
                string path = FilePath;
                if (File.Exists(path))
                {
                    foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
                    {
                        var parts = line.Split('\t');
                        if (parts.Length != 3 || parts[1].Length != 1) continue;
                        v[Unescape(parts[0])] = new KeyValuePair<char, string>(parts[1][0], Unescape(parts[2]));
                    }
                }
                values = v;
                return v;
            }
        }

        static void Write()
        {
            var sb = new StringBuilder();
            foreach (var kv in values)
                sb.Append(Escape(kv.Key)).Append('\t').Append(kv.Value.Key).Append('\t').Append(Escape(kv.Value.Value)).Append('\n');
            string path = FilePath;
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
        }

        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    char n = s[++i];
                    sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
                }
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public static int GetInt(string key)
        {
            lock (gate)
            {
                KeyValuePair<char, string> v;
                int i;
                if (key != null && Values.TryGetValue(key, out v) && v.Key == 'I' && int.TryParse(v.Value, out i)) return i;
                return 0;
            }
        }

        public static string GetString(string key)
        {
            lock (gate)
            {
                KeyValuePair<char, string> v;
                if (key != null && Values.TryGetValue(key, out v) && v.Key == 'S') return v.Value;
                return "";
            }
        }

        public static bool HasKey(string key)
        {
            lock (gate) return key != null && Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            lock (gate)
            {
                Values[key] = new KeyValuePair<char, string>('I', value.ToString(System.Globalization.CultureInfo.InvariantCulture));
                Write();
            }
        }

        public static void SetString(string key, string value)
        {
            lock (gate)
            {
                Values[key] = new KeyValuePair<char, string>('S', value ?? "");
                Write();
            }
        }

        public static void DeleteKey(string key)
        {
            lock (gate)
            {
                if (key != null && Values.Remove(key)) Write();
            }
        }
    }
}
