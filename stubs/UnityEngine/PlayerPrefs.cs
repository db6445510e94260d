// Stand-in for the Unity engine: PlayerPrefs, int/float/string values by key, kept in the file
// PlayerPrefs.txt in Application.persistentDataPath (read on first use, written on every change and on Save).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FILE_NAME = "PlayerPrefs.txt";

		static readonly object s_lock = new object();
		static Dictionary<string, object> s_values;

		static string filePath
		{
			get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
		}

		public static void SetInt(string key, int value) { set(key, value); }
		public static void SetFloat(string key, float value) { set(key, value); }
		public static void SetString(string key, string value) { set(key, value ?? ""); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static string GetString(string key) { return GetString(key, ""); }

		public static int GetInt(string key, int defaultValue)
		{
			object value = get(key);
			return value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value = get(key);
			return value is float ? (float)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue)
		{
			object value = get(key);
			return value is string ? (string)value : defaultValue;
		}

		public static void DeleteAll()
		{
			lock (s_lock)
			{
				values.Clear();
				write();
			}
		}

		public static void Save()
		{
			lock (s_lock)
				write();
		}

		static object get(string key)
		{
			lock (s_lock)
			{
				object value;
				return values.TryGetValue(key, out value) ? value : null;
			}
		}

		static void set(string key, object value)
		{
			lock (s_lock)
			{
				values[key] = value;
				write();
			}
		}

		// One line a key: type, key and value separated by tabs, key and string values URI-escaped.
		static Dictionary<string, object> values
		{
			get
			{
				if (s_values == null)
					s_values = read();
				return s_values;
			}
		}

		static Dictionary<string, object> read()
		{
			Dictionary<string, object> result = new Dictionary<string, object>();
			string path = filePath;
			if (!File.Exists(path))
				return result;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Uri.UnescapeDataString(parts[1]);
				switch (parts[0])
				{
					case "int":
						result[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
						break;
					case "float":
						result[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
						break;
					case "string":
						result[key] = Uri.UnescapeDataString(parts[2]);
						break;
				}
			}
			return result;
		}

		static void write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in values)
			{
				string key = Uri.EscapeDataString(pair.Key);
				if (pair.Value is int)
					sb.Append("int\t").Append(key).Append('\t').Append(((int)pair.Value).ToString(CultureInfo.InvariantCulture));
				else if (pair.Value is float)
					sb.Append("float\t").Append(key).Append('\t').Append(((float)pair.Value).ToString("R", CultureInfo.InvariantCulture));
				else
					sb.Append("string\t").Append(key).Append('\t').Append(Uri.EscapeDataString((string)pair.Value));
				sb.Append('\n');
			}
			string path = filePath;
			string tmp_path = path + ".tmp";
			File.WriteAllText(tmp_path, sb.ToString(), new UTF8Encoding(false));
			File.Move(tmp_path, path, true);
		}
	}
}
