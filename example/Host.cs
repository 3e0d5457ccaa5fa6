using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The player's side of the host: runs frames, delivers presses and typing, and after each frame prints what the
	/// screen would show anew: objects shown or hidden (the topmost of each change), texts that changed (with their
	/// object's name), the buttons, toggles and input fields that can be used when that set changes, and the labels
	/// the immediate-mode GUI drew when they change.
	/// </summary>
	public class Host
	{
		public const float FrameTime = 1f / 30f;

		readonly TextWriter output;
		Dictionary<Text, string> shownTexts = new Dictionary<Text, string>();
		string shownButtons = "";
		string shownGui = "";
		HashSet<GameObject> shownObjects;

		public Host(TextWriter output = null)
		{
			this.output = output ?? Console.Out;
		}

		/// <summary>One frame, then what changed on screen is printed.</summary>
		public void Step()
		{
			UnityHost.Step(FrameTime);
			PrintChanges();
		}

		/// <summary>Lets that much game time pass, frame by frame.</summary>
		public void Wait(float seconds)
		{
			int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
			for (int i = 0; i < frames; i++) Step();
		}

		/// <summary>
		/// Presses the shown Button or Toggle with that object name (or "parent/child" path; the newest wins), else the
		/// GUI button with that label; then runs one frame. False (and a message) when nothing like it is shown.
		/// </summary>
		public bool Press(string name)
		{
			Selectable target = Find<Selectable>(name, s => (s is Button || s is Toggle) && Clickable(s));
			if (target is Button)
			{
				Deliver(((Button)target).onClick.Invoke);
				Step();
				return true;
			}
			if (target is Toggle)
			{
				Toggle toggle = (Toggle)target;
				Deliver(() => toggle.isOn = !toggle.isOn);
				output.WriteLine("[" + toggle.name + "] " + (toggle.isOn ? "on" : "off"));
				Step();
				return true;
			}
			if (UnityHost.GuiLabels.Contains(name))
			{
				UnityHost.PressGui(name);
				Step();
				Step(); // the GUI draws what the press changed on the next pass
				return true;
			}
			output.WriteLine("(nothing shown to press: " + name + ")");
			return false;
		}

		/// <summary>As the event system does: an exception in a listener is logged and the frame goes on.</summary>
		static void Deliver(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		/// <summary>Types the text into the shown InputField with that object name or path (the newest wins), then runs one frame.</summary>
		public bool Type(string name, string text)
		{
			InputField field = Find<InputField>(name, Clickable);
			if (field == null)
			{
				TTInputField wrapper = Find<TTInputField>(name, f => f.inputField != null && Clickable(f.inputField));
				if (wrapper != null) field = wrapper.inputField;
			}
			if (field == null)
			{
				output.WriteLine("(no input field shown: " + name + ")");
				return false;
			}
			field.text = text;
			Step();
			return true;
		}

		/// <summary>The newest active component of that type on an object with that name or path, passing the check.</summary>
		static T Find<T>(string name, Func<T, bool> check) where T : Component
		{
			T[] all = UnityEngine.Object.FindObjectsOfType<T>();
			for (int i = all.Length - 1; i >= 0; i--)
				if (Matches(all[i].transform, name) && check(all[i])) return all[i];
			return null;
		}

		static bool Matches(Transform t, string name)
		{
			string[] parts = name.Split('/');
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i]) return false;
			return true;
		}

		/// <summary>Interactable, and no CanvasGroup above it blocks input (an open modal makes its view's group non-interactable).</summary>
		static bool Clickable(Selectable s)
		{
			if (!s.isActiveAndEnabled || !s.interactable) return false;
			for (Transform t = s.transform; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable) return false;
			}
			return true;
		}

		void PrintChanges()
		{
			// Objects that appeared or went away, each named once at the top of what changed.
			GameObject[] objects = UnityEngine.Object.FindObjectsOfType<GameObject>();
			HashSet<GameObject> active = new HashSet<GameObject>(objects);
			if (shownObjects != null)
			{
				List<string> shown = new List<string>(), hidden = new List<string>();
				foreach (GameObject go in active)
					if (!shownObjects.Contains(go) && (go.transform.parent == null || shownObjects.Contains(go.transform.parent.gameObject))) shown.Add(go.name);
				foreach (GameObject go in shownObjects)
					if (!active.Contains(go) && (go.transform.parent == null || active.Contains(go.transform.parent.gameObject))) hidden.Add(go.name);
				if (hidden.Count > 0) output.WriteLine("[hidden] " + string.Join(", ", hidden));
				if (shown.Count > 0) output.WriteLine("[shown] " + string.Join(", ", shown));
			}
			shownObjects = active;

			// Texts in screen order: down each root's hierarchy, children in sibling order (a list's rows top to bottom).
			List<Text> texts = new List<Text>();
			foreach (GameObject go in objects)
				if (go.transform.parent == null) texts.AddRange(go.GetComponentsInChildren<Text>());
			Dictionary<Text, string> visible = new Dictionary<Text, string>();
			foreach (Text text in texts)
			{
				if (!text.isActiveAndEnabled) continue;
				visible[text] = text.text;
				string last;
				if (shownTexts.TryGetValue(text, out last) ? last == text.text : text.text.Length == 0) continue;
				output.WriteLine(text.name + ": " + text.text.Replace("\n", "\\n"));
			}
			shownTexts = visible;

			List<string> names = new List<string>();
			foreach (Selectable s in UnityEngine.Object.FindObjectsOfType<Selectable>())
				if ((s is Button || s is Toggle) && Clickable(s) && !names.Contains(s.name)) names.Add(s.name);
			foreach (InputField f in UnityEngine.Object.FindObjectsOfType<InputField>())
			{
				// A TTInputField's own object is the name its view knows it by.
				Transform named = f.transform.parent != null && f.transform.parent.GetComponent<TTInputField>() != null ? f.transform.parent : f.transform;
				if (Clickable(f) && !names.Contains("type " + named.name)) names.Add("type " + named.name);
			}
			string buttons = string.Join(", ", names);
			if (buttons != shownButtons)
			{
				shownButtons = buttons;
				output.WriteLine("[buttons] " + buttons);
			}

			string gui = string.Join(" | ", UnityHost.GuiLabels);
			if (gui != shownGui)
			{
				shownGui = gui;
				output.WriteLine("[gui] " + gui);
			}
		}
	}
}
