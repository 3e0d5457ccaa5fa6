// Stand-in for the Unity engine (immediate-mode GUI: GUI, GUILayout, GUISkin, GUIStyle, GUILayoutOption): not the engine, just enough for the project's code to run.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUIStyle
	{
		public int fontSize { get; set; }
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle button { get; set; } = new GUIStyle();
	}

	public sealed class GUILayoutOption
	{
		internal readonly string kind;
		internal readonly float value;
		internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
	}

	/// <summary>Draws nothing: records the labels (UnityHost.GuiLabels) and answers presses (UnityHost.PressGui).</summary>
	public static class GUI
	{
		static readonly GUISkin defaultSkin = new GUISkin();
		internal static HashSet<string> pressed;

		public static GUISkin skin { get { return defaultSkin; } }

		internal static bool Button(string text)
		{
			UnityHost.GuiLabels.Add(text);
			return pressed != null && text != null && pressed.Contains(text);
		}
		internal static void Label(string text) { UnityHost.GuiLabels.Add(text); }
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(text); }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(text); }
		public static void Space(float pixels) { }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("height", height); }
	}
}
