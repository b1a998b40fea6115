// Stand-in for the Unity engine: PlayerPrefs, kept in a file in Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, object> s_Data;
		static string s_Path;

		// Loaded on first use, and again when the data folder has changed.
		static Dictionary<string, object> Data
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, FileName);
				if (s_Data == null || path != s_Path)
				{
					s_Path = path;
					s_Data = new Dictionary<string, object>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							string[] parts = line.Split('\t');
							if (parts.Length != 3) continue;
							string key = Uri.UnescapeDataString(parts[0]);
							if (parts[1] == "i") s_Data[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
							else if (parts[1] == "f") s_Data[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
						}
					}
				}
				return s_Data;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return Data.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			return Data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		}

		/// <summary>
		/// Each Set rewrites the whole file at once, where Unity keeps changes in memory until Save
		/// or quit.
		/// </summary>
		public static void SetInt(string key, int value) { Data[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Data[key] = value; Save(); }

		public static void DeleteAll() { Data.Clear(); Save(); }

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Data)
			{
				string kind = kv.Value is int ? "i" : "f";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : ((int)kv.Value).ToString(CultureInfo.InvariantCulture);
				sb.Append(Uri.EscapeDataString(kv.Key)).Append('\t').Append(kind).Append('\t').Append(value).Append('\n');
			}
			File.WriteAllText(s_Path, sb.ToString());
		}

		internal static void Forget()
		{
			s_Data = null;
			s_Path = null;
		}
	}
}
