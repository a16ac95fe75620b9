// Stand-in for UnityEngine.PlayerPrefs: int and string keys kept in memory, loaded and saved to a file by Engine.LoadPrefs/SavePrefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt (string key) {
			return GetInt(key, 0);
		}

		public static int GetInt (string key, int defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values[key] = value;
		}

		public static string GetString (string key) {
			return GetString(key, string.Empty);
		}

		public static string GetString (string key, string defaultValue) {
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString (string key, string value) {
			values[key] = value ?? string.Empty;
		}

		public static bool HasKey (string key) {
			return values.ContainsKey(key);
		}

		public static void DeleteAll () {
			values.Clear();
		}

		// One key a line: i<TAB>key<TAB>value or s<TAB>key<TAB>value, with tab, newline, return and backslash escaped.
		internal static void Read (string file) {
			// Loading drops every value held first; a line without three tab-separated fields,
			// with a tag other than i or s, or with an unparsable int is skipped.
			values.Clear();
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8)) {
				string[] parts = line.Split('\t');
				if (parts.Length != 3) {
					continue;
				}
				string key = Unescape(parts[1]);
				if (parts[0] == "i") {
					int number;
					if (int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out number)) {
						values[key] = number;
					}
				} else if (parts[0] == "s") {
					values[key] = Unescape(parts[2]);
				}
			}
		}

		internal static void Write (string file) {
			List<string> keys = new List<string>(values.Keys);
			keys.Sort(StringComparer.Ordinal);
			StringBuilder text = new StringBuilder();
			foreach (string key in keys) {
				object value = values[key];
				if (value is int) {
					text.Append("i\t").Append(Escape(key)).Append('\t').Append(((int)value).ToString(CultureInfo.InvariantCulture)).Append('\n');
				} else {
					text.Append("s\t").Append(Escape(key)).Append('\t').Append(Escape((string)value)).Append('\n');
				}
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(file));
			if (!string.IsNullOrEmpty(folder)) {
				Directory.CreateDirectory(folder);
			}
			File.WriteAllText(file, text.ToString(), new UTF8Encoding(false));
		}

		static string Escape (string text) {
			StringBuilder result = new StringBuilder(text.Length);
			foreach (char c in text) {
				switch (c) {
				case '\\': result.Append("\\\\"); break;
				case '\t': result.Append("\\t"); break;
				case '\n': result.Append("\\n"); break;
				case '\r': result.Append("\\r"); break;
				default: result.Append(c); break;
				}
			}
			return result.ToString();
		}

		static string Unescape (string text) {
			StringBuilder result = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++) {
				char c = text[i];
				// A backslash at the very end is kept; after a backslash, any letter but t, n or r
				// stands for itself.
				if (c == '\\' && i + 1 < text.Length) {
					char next = text[++i];
					result.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
				} else {
					result.Append(c);
				}
			}
			return result.ToString();
		}
	}
}
