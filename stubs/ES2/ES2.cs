// Stand-in for Easy Save 2 (global ES2 class): a small replacement. Each identifier ("name" or
// "file.txt?tag=name") is a file under the data folder (UnityHost.DataPath)
// holding a JSON object of tag -> value, so saved values survive a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

public static class ES2
{
	public static void Save<T>(T data, string identifier)
	{
		Write(identifier, JsonSerializer.SerializeToNode(data));
	}

	public static void Save<T>(List<T> data, string identifier)
	{
		Write(identifier, JsonSerializer.SerializeToNode(data));
	}

	public static T Load<T>(string identifier)
	{
		return Read(identifier).Deserialize<T>();
	}

	public static List<T> LoadList<T>(string identifier)
	{
		return Read(identifier).Deserialize<List<T>>();
	}

	public static bool Exists(string identifier)
	{
		string file, tag;
		Split(identifier, out file, out tag);
		JsonObject tags = ReadFile(file);
		return tags != null && tags.ContainsKey(tag);
	}

	static void Split(string identifier, out string file, out string tag)
	{
		int q = identifier.IndexOf("?tag=", StringComparison.Ordinal);
		string name = q < 0 ? identifier : identifier.Substring(0, q);
		tag = q < 0 ? "" : identifier.Substring(q + 5);
		file = Path.IsPathRooted(name) ? name : Path.Combine(UnityEngine.UnityHost.DataPath, name);
	}

	static JsonObject ReadFile(string file)
	{
		if (!File.Exists(file))
			return null;
		try
		{
			return JsonNode.Parse(File.ReadAllText(file)) as JsonObject;
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static JsonNode Read(string identifier)
	{
		string file, tag;
		Split(identifier, out file, out tag);
		JsonObject tags = ReadFile(file);
		if (tags == null || !tags.ContainsKey(tag))
			throw new IOException("ES2: nothing saved under \"" + identifier + "\"");
		return tags[tag];
	}

	static void Write(string identifier, JsonNode value)
	{
		string file, tag;
		Split(identifier, out file, out tag);
		JsonObject tags = ReadFile(file) ?? new JsonObject();
		tags[tag] = value;
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		// The file is JSON text, unlike Easy Save 2's own binary format, so files written by one
		// cannot be read by the other.
		File.WriteAllText(file, tags.ToJsonString());
	}
}
