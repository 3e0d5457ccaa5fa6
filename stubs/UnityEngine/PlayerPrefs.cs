// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): not the engine, just enough for the project's code to run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>Typed key/values kept in UnityHost.DataPath/PlayerPrefs.json; Save (and application quit) writes the file.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string FilePath { get { return Path.Combine(UnityHost.DataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			// Values come from the file at the first access only, so later changes to the file are
			// seen only after Reload; the Android player reads platform storage instead.
			get { if (values == null) Reload(); return values; }
		}

		internal static void Reload()
		{
			values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return;
			Dictionary<string, string[]> stored = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath));
			foreach (KeyValuePair<string, string[]> kv in stored)
			{
				string type = kv.Value[0], text = kv.Value[1];
				if (type == "int") values[kv.Key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (type == "float") values[kv.Key] = float.Parse(text, CultureInfo.InvariantCulture);
				else values[kv.Key] = text;
			}
		}

		public static void Save()
		{
			SortedDictionary<string, string[]> stored = new SortedDictionary<string, string[]>(StringComparer.Ordinal);
			foreach (KeyValuePair<string, object> kv in Values)
			{
				// A float is written with "R" so that Reload parses back the same value; entries
				// whose type is neither int nor float are written as "string".
				if (kv.Value is int) stored[kv.Key] = new[] { "int", ((int)kv.Value).ToString(CultureInfo.InvariantCulture) };
				else if (kv.Value is float) stored[kv.Key] = new[] { "float", ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) };
				else stored[kv.Key] = new[] { "string", (string)kv.Value };
			}
			Directory.CreateDirectory(UnityHost.DataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(stored, new JsonSerializerOptions { WriteIndented = true }));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; }

		/// <summary>As in Unity, a key stored with another type reads as the default.</summary>
		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object v;
			return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}
	}
}
