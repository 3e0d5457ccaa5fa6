// Stand-in for the Unity engine (Debug, Time, Application, Random, Screen, Camera, Input, audio, assets, Canvas, AndroidJavaClass, WWW, WWWForm): not the engine, just enough for the project's code to run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
	}

	public static class Time
	{
		/// <summary>Game time: advances only by UnityHost.Step.</summary>
		public static float time { get { return (float)UnityHost.timeD; } }
		public static float deltaTime { get; internal set; }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, WindowsEditor = 7, Android = 11
	}

	public static class Application
	{
		static readonly List<string> levels = new List<string>();

		/// <summary>Runs as the Android player.</summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Every URL opened so far, oldest first (the host reads it; nothing is opened).</summary>
		public static List<string> OpenedURLs { get; } = new List<string>();
		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}

		/// <summary>At the end of the frame: every object not kept by DontDestroyOnLoad is destroyed, then OnLevelWasLoaded(index) is sent.</summary>
		public static void LoadLevel(string name) { UnityHost.pendingLevel = name; }
		internal static int LevelIndex(string name)
		{
			if (!levels.Contains(name)) levels.Add(name);
			return levels.IndexOf(name) + 1;
		}
	}

	public static class Random
	{
		static System.Random rng = new System.Random(0);
		internal static void Reseed() { rng = new System.Random(0); }
		/// <summary>min inclusive, max exclusive (seeded: the same run every time).</summary>
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Screen
	{
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>The active camera tagged MainCamera; one is made when the scene has none.</summary>
		public static Camera main
		{
			get
			{
				foreach (Object o in UnityHost.LiveObjects(typeof(Camera)))
					if (((Camera)o).CompareTag("MainCamera")) return (Camera)o;
				GameObject go = new GameObject("Main Camera");
				go.tag = "MainCamera";
				return go.AddComponent<Camera>();
			}
		}
		public float aspect { get { return (float)Screen.width / Screen.height; } }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		/// <summary>No keyboard: no key is ever pressed.</summary>
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	public sealed class AudioClip : Object { }
	public sealed class Sprite : Object
	{
		/// <summary>A blank sprite over the texture: nothing is drawn.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
	}
	public sealed class Texture2D : Object
	{
		internal Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public int width { get; }
		public int height { get; }
		/// <summary>Nothing is drawn: the pixels stay blank.</summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		/// <summary>A PNG of the texture's size, its RGBA pixels blank.</summary>
		public byte[] EncodeToPNG()
		{
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Fastest, true))
				zlib.Write(new byte[(width * 4 + 1) * height]);   // each row: filter type 0, then its pixels
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			WriteChunk(png, "IHDR", [.. BigEndian((uint)width), .. BigEndian((uint)height), 8, 6, 0, 0, 0]);
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void WriteChunk(Stream png, string type, byte[] data)
		{
			byte[] typeAndData = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
			data.CopyTo(typeAndData, 4);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in typeAndData)
			{
				crc ^= b;
				for (int bit = 0; bit < 8; bit++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			png.Write(BigEndian((uint)data.Length));
			png.Write(typeAndData);
			png.Write(BigEndian(~crc));
		}
		static byte[] BigEndian(uint value)
		{
			return new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value };
		}
	}
	public sealed class Font : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1f;
		/// <summary>No sound.</summary>
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
		public void Stop() { }
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
		public override string ToString() { return text; }
	}

	public sealed class Canvas : Behaviour { }

	public sealed class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className) { }
		/// <summary>The project's Java helpers: the machine's language and country (the current culture's two-letter language and region; no region: empty), a fixed device UUID; anything else default.</summary>
		public T CallStatic<T>(string methodName, params object[] args)
		{
			object result = null;
			CultureInfo culture = CultureInfo.CurrentCulture;
			if (methodName == "GetLanguage") result = culture.TwoLetterISOLanguageName;
			else if (methodName == "GetLocale") result = culture.Name == "" || culture.IsNeutralCulture ? "" : new RegionInfo(culture.Name).TwoLetterISORegionName;
			else if (methodName == "GetUUID") result = "00000000-0000-4000-8000-000000000001";
			return result is T ? (T)result : default(T);
		}
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public sealed class WWW
	{
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }
	}

	/// <summary>A form's fields and binary data, as given (no body is built: the Facebook stand-in reads them).</summary>
	public sealed class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();
		internal readonly Dictionary<string, byte[]> binaryData = new Dictionary<string, byte[]>();
		public void AddField(string fieldName, string value) { fields[fieldName] = value; }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { binaryData[fieldName] = contents; }
	}
}
