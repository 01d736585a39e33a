// Stands in for Xamarin.Essentials' Preferences (Android's SharedPreferences): the values are kept
// in a plain text file, so they last across runs of the phone stand-in. The folder is the
// environment variable LORLATRA_PREFERENCES, default ~/.lorlatra-phone/preferences; the file is
// preferences.txt in it, one "type<TAB>key<TAB>value" line per key.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        public const string FolderVariable = "LORLATRA_PREFERENCES";
        static readonly object gate = new object();
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedFrom;

        public static bool ContainsKey(string key) { lock (gate) return Load().ContainsKey(key); }
        public static void Remove(string key) { lock (gate) if (Load().Remove(key)) Save(); }
        public static void Clear() { lock (gate) { Load().Clear(); Save(); } }

        /// <summary>
        /// Only string, bool and int values are offered here, with no sharedName overloads;
        /// Xamarin.Essentials Preferences also stores long, double, float and DateTime values.
        /// </summary>
        public static string Get(string key, string defaultValue) => Read(key, defaultValue);
        public static bool Get(string key, bool defaultValue) => Read(key, defaultValue);
        public static int Get(string key, int defaultValue) => Read(key, defaultValue);

        public static void Set(string key, string value) => Write(key, value);
        public static void Set(string key, bool value) => Write(key, value);
        public static void Set(string key, int value) => Write(key, value);

        /// <summary>The file the values are kept in.</summary>
        public static string FilePath
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(FolderVariable);
                if (string.IsNullOrEmpty(folder))
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".lorlatra-phone", "preferences");
                return Path.Combine(folder, "preferences.txt");
            }
        }

        static T Read<T>(string key, T defaultValue)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (gate)
            {
                if (!Load().TryGetValue(key, out var value)) return defaultValue;
                if (value is T typed) return typed;
                try { return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture); }
                catch (Exception) { return defaultValue; }
            }
        }

        static void Write(string key, object value)
        {
            if (key == null) throw new ArgumentNullException(nameof(key));
            lock (gate)
            {
                if (value == null) Load().Remove(key); else Load()[key] = value;   // Set(key, null) removes, as on Android
                Save();
            }
        }

        static Dictionary<string, object> Load()
        {
            var path = FilePath;
            if (path == loadedFrom) return values;
            values.Clear();
            loadedFrom = path;
            if (!File.Exists(path)) return values;
            foreach (var line in File.ReadAllLines(path, Encoding.UTF8))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                var key = Unescape(parts[1]); var text = Unescape(parts[2]);
                switch (parts[0])
                {
                    case "string": values[key] = text; break;
                    case "int": values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
                    case "bool": values[key] = text == "true"; break;
                }
            }
            return values;
        }

        static void Save()
        {
            var sb = new StringBuilder();
            foreach (var pair in values)
            {
                var (type, text) = pair.Value is int i ? ("int", i.ToString(CultureInfo.InvariantCulture))
                    : pair.Value is bool b ? ("bool", b ? "true" : "false")
                    : ("string", (string)pair.Value);
                sb.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
            var temp = loadedFrom + ".tmp";
            File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
            if (File.Exists(loadedFrom)) File.Replace(temp, loadedFrom, null); else File.Move(temp, loadedFrom);
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (var i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                var c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
