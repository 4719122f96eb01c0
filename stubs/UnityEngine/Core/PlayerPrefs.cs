// Stand-in for UnityEngine.PlayerPrefs: kept in PlayerPrefs.txt under Application.persistentDataPath, one "key\ttype\tvalue" a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_values != null) return s_values;
				s_values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string[] p in File.ReadAllLines(FilePath, Encoding.UTF8).Select(l => l.Split('\t')).Where(p => p.Length == 3))
					{
						string v = Unescape(p[2]);
						s_values[Unescape(p[0])] = p[1] == "i" ? int.Parse(v, Inv) : p[1] == "f" ? float.Parse(v, Inv) : (object)v;
					}
				return s_values;
			}
		}
		internal static void Drop() => s_values = null;

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
				b.Append(c);
			}
			return b.ToString();
		}

		public static void Save() => File.WriteAllLines(FilePath, Values.Select(kv =>
			Escape(kv.Key) + "\t" + (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(Convert.ToString(kv.Value, Inv))), Encoding.UTF8);
		/// <summary>
		/// Each SetInt or SetString, and each DeleteKey that removes a key, rewrites the whole file
		/// at once here, whereas Unity keeps changes in memory until Save or quit.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
	}
}
