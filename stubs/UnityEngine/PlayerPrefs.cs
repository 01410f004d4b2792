// Stand-in for the engine's PlayerPrefs, written for this project, not the engine. Values live in
// memory and Save writes them all to one plain text file, one `key<TAB>type<TAB>value` line each
// (type int or string; backslash, tab, CR and LF escaped as \\ \t \r \n). The file is read on
// first access if it exists. Its path is PlayerPrefs.FilePath (stand-in only): "prefs.txt" in the
// working folder unless the host sets it; PlayerPrefs.Reset(path) clears memory and points at
// another file. As in the engine, a key read with the other type gives the default value.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_Path;
		static bool s_Loaded;

		// Stand-in only: the file Save writes and the first access reads.
		public static string FilePath
		{
			get { return s_Path ?? Path.Combine(Directory.GetCurrentDirectory(), "prefs.txt"); }
			set { s_Path = value; }
		}

		// Stand-in only: forgets every value; the next access reads the file at path (or the
		// default path for null), if it exists.
		public static void Reset(string path)
		{
			s_Values.Clear();
			s_Path = path;
			s_Loaded = false;
		}

		public static int GetInt(string key, int defaultValue)
		{
			Load();
			return s_Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Load();
			s_Values[key] = value;
		}

		public static string GetString(string key) { return GetString(key, string.Empty); }

		public static string GetString(string key, string defaultValue)
		{
			Load();
			return s_Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Load();
			s_Values[key] = value ?? string.Empty;
		}

		public static void Save()
		{
			Load();
			StringBuilder sb = new StringBuilder();
			List<string> keys = new List<string>(s_Values.Keys);
			keys.Sort(StringComparer.Ordinal);
			foreach (string key in keys)
			{
				object v = s_Values[key];
				string type = v is int ? "int" : "string";
				string text = v is int i ? i.ToString(CultureInfo.InvariantCulture) : (string)v;
				sb.Append(Escape(key)).Append('\t').Append(type).Append('\t').Append(Escape(text)).Append('\n');
			}
			string file = FilePath;
			string dir = Path.GetDirectoryName(Path.GetFullPath(file));
			if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(file, sb.ToString(), new UTF8Encoding(false));
		}

		static void Load()
		{
			if (s_Loaded) return;
			s_Loaded = true;
			string file = FilePath;
			if (!File.Exists(file)) return;
			int lineNo = 0;
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				lineNo++;
				if (line.Length == 0) continue;
				string[] parts = line.Split('\t');
				if (parts.Length != 3) throw new FormatException(file + ":" + lineNo + ": expected key<TAB>type<TAB>value");
				string key = Unescape(parts[0]), value = Unescape(parts[2]);
				switch (parts[1])
				{
				case "int": s_Values[key] = int.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture); break;
				case "string": s_Values[key] = value; break;
				default: throw new FormatException(file + ":" + lineNo + ": unknown type " + parts[1]);
				}
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		static string Unescape(string s)
		{
			if (s.IndexOf('\\') < 0) return s;
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 == s.Length) { sb.Append(c); continue; }
				char n = s[++i];
				sb.Append(n == 't' ? '\t' : n == 'r' ? '\r' : n == 'n' ? '\n' : n);
			}
			return sb.ToString();
		}
	}
}
