// Stand-in for the Unity engine (message calls Awake/OnEnable/..., AddComponent and Instantiate): not the engine, just enough for the project's code to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Lifecycle
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>The message method as Unity finds it: by name, private or public, on the class or a base script class.</summary>
		static MethodInfo Find(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Declared))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
				if (found != null) break;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls the message if the component has it; exceptions are logged as Unity does.</summary>
		internal static void Send(Component c, string name, object arg, bool hasArg)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null) return;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args[0] = hasArg && arg != null ? arg : pt.IsValueType ? Activator.CreateInstance(pt) : null;
			}
			try
			{
				object result = m.Invoke(c, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && c is MonoBehaviour) ((MonoBehaviour)c).StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static Component AddComponent(GameObject go, Type type, bool messages)
		{
			if (typeof(Transform).IsAssignableFrom(type)) return go.transform;
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
				throw new ArgumentException("AddComponent: " + type + " is not a concrete Component");
			// Only the first required type is added; Unity also adds the second and third types
			// that a RequireComponent names.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && go.GetComponent(req.m_Type0) == null) AddComponent(go, req.m_Type0, messages);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			UnityHost.Register(c);
			Serialization.FillDefaults(c);
			if (messages && go.activeInHierarchy) Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			if (c.destroyed || !c.go.activeInHierarchy) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake", null, false);
			}
			Behaviour b = c as Behaviour;
			if (b != null && b.enabledFlag && !b.onEnableCalled && !b.destroyed && b.go.activeInHierarchy)
			{
				b.onEnableCalled = true;
				Send(b, "OnEnable", null, false);
			}
		}

		internal static void ActivationChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now) return;
			if (now) Activate(go);
			else Deactivate(go, true);
		}

		static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c.go == go) Wake(c);
			foreach (Transform child in go.transform.children.ToArray()) Activate(child.go);
		}

		/// <summary>OnDisable down the hierarchy of objects that were active; their coroutines stop.</summary>
		internal static void Deactivate(GameObject go, bool root)
		{
			if (!root && !go.activeSelfFlag) return;
			foreach (Component c in go.components.ToArray())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.onEnableCalled)
				{
					b.onEnableCalled = false;
					Send(b, "OnDisable", null, false);
				}
				if (c is MonoBehaviour) Coroutines.StopAll((MonoBehaviour)c);
			}
			foreach (Transform child in go.transform.children.ToArray()) Deactivate(child.go, false);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || !b.go.activeInHierarchy) return;
			if (b.enabledFlag) Wake(b);
			else if (b.onEnableCalled)
			{
				b.onEnableCalled = false;
				Send(b, "OnDisable", null, false);
			}
		}

		internal static void ActivateTree(GameObject go) { if (go.activeInHierarchy) Activate(go); }
	}

	/// <summary>Instantiate: a deep copy of the object with its children and components.</summary>
	internal static class Cloner
	{
		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				Dictionary<object, object> none = new Dictionary<object, object>();
				Serialization.CopyFields(original, copy, none);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = go ?? comp.gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = CloneTree(source, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) Serialization.CopyFields(pair.Key, pair.Value, map);
			clone.name = source.name + "(Clone)";
			Lifecycle.ActivateTree(clone);
			return go != null ? (Object)clone : (Object)map[comp];
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			copy.tag = source.tag;
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			RectTransform sr = st as RectTransform, cr = ct as RectTransform;
			if (sr != null && cr != null)
			{
				cr.anchorMin = sr.anchorMin; cr.anchorMax = sr.anchorMax; cr.pivot = sr.pivot;
				cr.sizeDelta = sr.sizeDelta; cr.anchoredPosition = sr.anchoredPosition;
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.go = copy;
				copy.components.Add(cc);
				UnityHost.Register(cc);
				if (c is Behaviour) ((Behaviour)cc).enabledFlag = ((Behaviour)c).enabledFlag;
				map[c] = cc;
			}
			foreach (Transform child in st.children)
			{
				if (child.destroyed) continue;
				GameObject cchild = CloneTree(child.go, map);
				cchild.transform.parentTransform = ct;
				ct.children.Add(cchild.transform);
			}
			return copy;
		}
	}
}
