// Stand-in for the Unity engine (the player loop; UnityHost is the host's control class, not a Unity API): not the engine, just enough for the project's code to run.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Drives the stand-in engine: frames, time, queued actions, GUI presses and application messages.</summary>
	public static class UnityHost
	{
		static string dataPath;
		static string resourcesPath;
		internal static int frameCount;
		internal static double timeD;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> components = new List<Component>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Queue<Action> posts = new Queue<Action>();
		static readonly HashSet<string> presses = new HashSet<string>();
		static readonly List<string> guiLabels = new List<string>();
		internal static string pendingLevel;

		/// <summary>Folder for PlayerPrefs and saves; setting it reloads PlayerPrefs.</summary>
		public static string DataPath
		{
			get { return dataPath ?? (dataPath = Path.Combine(AppContext.BaseDirectory, "data")); }
			set { dataPath = value; PlayerPrefs.Reload(); }
		}

		public static string ResourcesPath
		{
			get { return resourcesPath ?? (resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources")); }
			set { resourcesPath = value; Resources.ClearCache(); }
		}

		/// <summary>The button/label texts drawn in the last OnGUI pass.</summary>
		public static List<string> GuiLabels { get { return guiLabels; } }

		/// <summary>Raised by Reset: stand-ins drop what the app's process kept in memory (the Facebook session), as a restart would.</summary>
		internal static event Action Resetting;

		/// <summary>Destroys every object at once; Time back to 0; clears queued posts and GUI presses.</summary>
		public static void Reset()
		{
			if (Resetting != null) Resetting();
			pendingLevel = null;
			for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.transform.parentTransform == null) DestroyNow(go);
			objects.Clear();
			components.Clear();
			pendingDestroy.Clear();
			Coroutines.Clear();
			Resources.ClearCache();
			lock (posts) posts.Clear();
			presses.Clear();
			guiLabels.Clear();
			frameCount = 0;
			timeD = 0;
			Random.Reseed();
			Time.deltaTime = 0f;
			Application.loadedLevelName = "";
		}

		/// <summary>One frame: posted actions, Start of new components (then, at launch, focus), Update, coroutines, LateUpdate, OnGUI, end of frame.</summary>
		public static void Step(float deltaTime = 1f / 30f)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			timeD += deltaTime;

			Action[] actions;
			lock (posts) { actions = posts.ToArray(); posts.Clear(); }
			foreach (Action a in actions)
			{
				try { a(); }
				catch (Exception e) { Debug.LogException(e); }
			}

			for (int round = 0; round < 10; round++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in Behaviours())
				{
					if (mb.started || !mb.awoken || !mb.isActiveAndEnabled) continue;
					mb.started = true;
					any = true;
					Lifecycle.Send(mb, "Start", null, false);
				}
				if (!any) break;
			}
			if (frameCount == 1) SendMessageToAll("OnApplicationFocus", true); // the app gains focus at launch

			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.isActiveAndEnabled) Lifecycle.Send(mb, "Update", null, false);
			Coroutines.Run(false);
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.isActiveAndEnabled) Lifecycle.Send(mb, "LateUpdate", null, false);

			guiLabels.Clear();
			GUI.pressed = new HashSet<string>(presses);
			presses.Clear();
			foreach (MonoBehaviour mb in Behaviours())
				if (mb.started && mb.isActiveAndEnabled) Lifecycle.Send(mb, "OnGUI", null, false);
			GUI.pressed = null;

			Coroutines.Run(true);
			Object[] dead = pendingDestroy.ToArray();
			pendingDestroy.Clear();
			foreach (Object o in dead) DestroyNow(o);
			if (pendingLevel != null) LoadLevelNow();
		}

		/// <summary>Steps until that much game time has passed.</summary>
		public static void Run(float seconds)
		{
			double end = timeD + seconds - 1e-6;
			while (timeD < end) Step();
		}

		/// <summary>Thread-safe: runs the action on the frame loop during the next Step.</summary>
		public static void Post(Action action)
		{
			lock (posts) posts.Enqueue(action);
		}

		/// <summary>During the next OnGUI pass, GUI.Button/GUILayout.Button with that label return true.</summary>
		public static void PressGui(string label) { presses.Add(label); }

		/// <summary>Calls the message (OnApplicationPause(bool), OnApplicationFocus(bool), OnApplicationQuit(), OnLevelWasLoaded(int)) on every active script.</summary>
		public static void SendMessageToAll(string method, object arg = null)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.destroyed && mb.gameObject.activeInHierarchy) Lifecycle.Send(mb, method, arg, true);
			if (method == "OnApplicationQuit") PlayerPrefs.Save();
		}

		static void LoadLevelNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			Application.loadedLevelName = level;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.isAsset && go.transform.parentTransform == null && !go.dontDestroyOnLoad) DestroyNow(go);
			SendMessageToAll("OnLevelWasLoaded", Application.LevelIndex(level));
		}

		// ---- registry ----

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}
		internal static void Register(Component c)
		{
			components.Add(c);
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in components)
				if (c is MonoBehaviour && !c.destroyed && !c.go.isAsset) list.Add((MonoBehaviour)c);
			return list;
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy) yield return go;
		}

		/// <summary>Objects of that type on active scene objects, in creation order.</summary>
		internal static IEnumerable<Object> LiveObjects(Type type)
		{
			if (type.IsAssignableFrom(typeof(GameObject)))
				foreach (GameObject go in SceneObjects()) yield return go;
			foreach (Component c in components.ToArray())
				if (!c.destroyed && type.IsInstanceOfType(c) && c.go.activeInHierarchy) yield return c;
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj)
		{
			if (obj == null || pendingDestroy.Contains(obj)) return;
			pendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go != null)
			{
				if (go.activeInHierarchy) Lifecycle.Deactivate(go, true);
				DestroyTree(go);
				Transform parent = go.transform.parentTransform;
				if (parent != null) parent.children.Remove(go.transform);
				go.transform.parentTransform = null;
			}
			else if (comp != null)
			{
				if (comp is Transform) { DestroyNow(comp.go); return; }
				Behaviour b = comp as Behaviour;
				if (b != null && b.onEnableCalled) { b.onEnableCalled = false; Lifecycle.Send(b, "OnDisable", null, false); }
				if (comp.awoken) Lifecycle.Send(comp, "OnDestroy", null, false);
				if (comp is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)comp);
				comp.destroyed = true;
				comp.go.components.Remove(comp);
				components.Remove(comp);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken && !(c is Transform)) Lifecycle.Send(c, "OnDestroy", null, false);
				if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				components.Remove(c);
			}
			go.destroyed = true;
			objects.Remove(go);
		}
	}
}
