// Stand-in for the Unity engine (UnityEngine.Resources, asset loading and field serialization): not the engine, just enough for the project's code to run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using UnityEngine.Events;

namespace UnityEngine
{
	/// <summary>
	/// Loads from UnityHost.ResourcesPath: path + .json/.txt/.bytes (TextAsset), .prefab (GameObject: one component type
	/// name per line), .asset (ScriptableObject: JSON object of its serialized fields; the type is the file's name or the
	/// requested type). Sprite, AudioClip, Texture2D and Font are blank placeholders, file or not. Loads are cached.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void ClearCache() { cache.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			Object found;
			if (cache.TryGetValue(key, out found) && found != null) return found;
			found = LoadUncached(path, type);
			if (found != null) cache[key] = found;
			return found;
		}

		static Object LoadUncached(string path, Type type)
		{
			string name = Path.GetFileName(path);
			if (type == typeof(Sprite) || type == typeof(AudioClip) || type == typeof(Texture2D) || type == typeof(Font))
			{
				Object placeholder = (Object)Activator.CreateInstance(type, true);
				placeholder.name = name;
				return placeholder;
			}
			bool any = type == typeof(Object);
			if (any || type == typeof(TextAsset))
				foreach (string ext in new[] { ".json", ".txt", ".bytes" })
				{
					string file = FindFile(path + ext);
					if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = name };
				}
			if (any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				string file = FindFile(path + ".prefab");
				if (file != null)
				{
					GameObject root = Prefabs.Load(name, File.ReadAllLines(file));
					return type == typeof(GameObject) || any ? (Object)root : root.GetComponent(type);
				}
			}
			if (any || typeof(ScriptableObject).IsAssignableFrom(type))
			{
				string file = FindFile(path + ".asset");
				if (file != null)
				{
					Type assetType = type.IsAbstract || type == typeof(Object) ? TypeFinder.Find(name, typeof(ScriptableObject)) : type;
					if (assetType == null || !typeof(ScriptableObject).IsAssignableFrom(assetType))
					{
						Debug.LogError("Resources.Load: no ScriptableObject type for " + path + ".asset");
						return null;
					}
					ScriptableObject so = ScriptableObject.CreateInstance(assetType);
					so.name = name;
					Serialization.FromJson(so, File.ReadAllText(file));
					return so;
				}
			}
			return null;
		}

		/// <summary>The file under ResourcesPath, matching names without regard to case as Unity does.</summary>
		static string FindFile(string relative)
		{
			string dir = UnityHost.ResourcesPath;
			string[] parts = relative.Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				if (!Directory.Exists(dir)) return null;
				string exact = Path.Combine(dir, parts[i]);
				bool last = i == parts.Length - 1;
				if (last ? File.Exists(exact) : Directory.Exists(exact)) { dir = exact; continue; }
				string match = null;
				IEnumerable<string> entries = last ? Directory.GetFiles(dir) : Directory.GetDirectories(dir);
				foreach (string e in entries)
					if (string.Equals(Path.GetFileName(e), parts[i], StringComparison.OrdinalIgnoreCase)) { match = e; break; }
				if (match == null) return null;
				dir = match;
			}
			return dir;
		}
	}

	/// <summary>Type by full or simple name in the loaded assemblies (in assembly-name order).</summary>
	internal static class TypeFinder
	{
		static readonly Dictionary<string, Type> found = new Dictionary<string, Type>();

		internal static Type Find(string name, Type baseType)
		{
			string key = name + "|" + baseType.FullName;
			Type result;
			if (found.TryGetValue(key, out result)) return result;
			List<Assembly> assemblies = Assemblies();
			for (int pass = 0; pass < 2 && result == null; pass++)
				foreach (Assembly a in assemblies)
				{
					if (IsFramework(a.GetName().Name)) continue;
					Type[] types;
					try { types = a.GetTypes(); }
					catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
						if (t != null && baseType.IsAssignableFrom(t) && (pass == 0 ? t.FullName == name : t.Name == name)) { result = t; break; }
					if (result != null) break;
				}
			found[key] = result;
			return result;
		}

		static bool IsFramework(string name)
		{
			return name == null || name.StartsWith("System") || name.StartsWith("Microsoft") || name == "netstandard" || name == "mscorlib";
		}

		/// <summary>The loaded assemblies and the ones beside the program (the project's code may not be loaded yet), by name.</summary>
		static List<Assembly> Assemblies()
		{
			Dictionary<string, Assembly> all = new Dictionary<string, Assembly>();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				if (!a.IsDynamic) all[a.GetName().Name] = a;
			foreach (string file in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
			{
				string name = Path.GetFileNameWithoutExtension(file);
				if (all.ContainsKey(name) || IsFramework(name)) continue;
				try { all[name] = Assembly.Load(AssemblyName.GetAssemblyName(file)); }
				catch (Exception) { }
			}
			List<Assembly> list = new List<Assembly>(all.Values);
			list.Sort((x, y) => string.CompareOrdinal(x.FullName, y.FullName));
			return list;
		}
	}

	/// <summary>
	/// Prefab stand-ins: a root object named as the file with one component per line; each still-empty serialized
	/// Component/GameObject field then gets a child object (named as the field) holding that component, as the
	/// editor's saved wiring would. Prefab objects are assets: no messages run until they are instantiated.
	/// </summary>
	internal static class Prefabs
	{
		const int MaxDepth = 8;

		internal static GameObject Load(string name, string[] lines)
		{
			GameObject root = new GameObject(name, true);
			List<string> childLines = new List<string>();
			List<KeyValuePair<object, string>> listeners = new List<KeyValuePair<object, string>>();
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				if (line.Contains(":")) { childLines.Add(line); continue; }
				Type type = TypeFinder.Find(line, typeof(Component));
				if (type == null) { Debug.LogError("Prefab " + name + ": no component type " + line); continue; }
				Lifecycle.AddComponent(root, type, false);
			}
			Wire(root, 0);
			// "path: Type" adds a component to the child at path (made if missing);
			// "path: Type.member = value" also sets a field or property of it (an empty path is the root);
			// "path: inactive" leaves that child inactive;
			// "path: Type.event -> targetPath: Type.Method" or "...Method(argPath)" saves a listener (see AddListener).
			foreach (string line in childLines)
			{
				int colon = line.IndexOf(':');
				string path = line.Substring(0, colon).Trim(), rest = line.Substring(colon + 1).Trim();
				if (rest == "inactive")
				{
					Transform off = root.transform.Find(path);
					if (off != null) off.gameObject.activeSelfFlag = false;
					else Debug.LogError("Prefab " + name + ": no child " + path);
					continue;
				}
				string member = null, value = null;
				int arrow = rest.IndexOf("->"), eq = arrow >= 0 ? arrow : rest.IndexOf('=');
				if (eq >= 0)
				{
					value = rest.Substring(eq + (arrow >= 0 ? 2 : 1)).Trim();
					rest = rest.Substring(0, eq).Trim();
					int dot = rest.LastIndexOf('.');
					member = rest.Substring(dot + 1);
					rest = rest.Substring(0, dot);
				}
				Type type = TypeFinder.Find(rest, typeof(Component));
				if (type == null) { Debug.LogError("Prefab " + name + ": no component type " + rest); continue; }
				Transform at = root.transform;
				int depth = 0;
				if (path.Length > 0)
					foreach (string part in path.Split('/'))
					{
						Transform next = at.Find(part);
						if (next == null)
						{
							GameObject child = new GameObject(part, true);
							child.transform.SetParent(at);
							next = child.transform;
						}
						at = next;
						depth++;
					}
				Component c = at.gameObject.GetComponent(type);
				if (c == null)
				{
					c = Lifecycle.AddComponent(at.gameObject, type, false);
					Wire(at.gameObject, depth);
				}
				if (arrow >= 0) listeners.Add(new KeyValuePair<object, string>(GetMember(c, member), value));
				else if (member != null) SetMember(c, member, value, name);
			}
			foreach (KeyValuePair<object, string> l in listeners) AddListener(root, l.Key as UnityEvent, l.Value, name);
			return root;
		}

		static object GetMember(Component c, string member)
		{
			PropertyInfo p = c.GetType().GetProperty(member);
			FieldInfo f = c.GetType().GetField(member);
			return p != null ? p.GetValue(c) : f != null ? f.GetValue(c) : null;
		}

		/// <summary>A listener saved with the prefab, as the editor saves a button's onClick: the target is the component of that type
		/// at targetPath, the argument the object at argPath (or its component of the method's parameter type); paths are from the root.</summary>
		static void AddListener(GameObject root, UnityEvent ev, string call, string prefab)
		{
			Match m = Regex.Match(call, @"^([^:]*):\s*([\w.]+)\.(\w+)(?:\(([^)]*)\))?$");
			Type type = m.Success ? TypeFinder.Find(m.Groups[2].Value, typeof(Component)) : null;
			Transform at = m.Success ? At(root, m.Groups[1].Value) : null;
			MethodInfo method = type != null ? type.GetMethod(m.Groups[3].Value) : null;
			Component target = at != null && type != null ? at.GetComponent(type) : null;
			if (ev == null || method == null || target == null) { Debug.LogError("Prefab " + prefab + ": no listener " + call); return; }
			Object argument = null;
			if (m.Groups[4].Success)
			{
				Type pt = method.GetParameters()[0].ParameterType;
				Transform a = At(root, m.Groups[4].Value);
				argument = a == null ? null : pt == typeof(GameObject) ? (Object)a.gameObject : a.GetComponent(pt);
			}
			ev.persistentCalls.Add(new PersistentCall(target, method, argument));
		}

		static Transform At(GameObject root, string path)
		{
			path = path.Trim();
			return path.Length == 0 ? root.transform : root.transform.Find(path);
		}

		static void SetMember(Component c, string member, string value, string prefab)
		{
			Type t = c.GetType();
			FieldInfo f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo p = f == null ? t.GetProperty(member, BindingFlags.Instance | BindingFlags.Public) : null;
			Type mt = f != null ? f.FieldType : p != null ? p.PropertyType : null;
			if (mt == null) { Debug.LogError("Prefab " + prefab + ": no member " + member + " on " + t.Name); return; }
			object v = mt == typeof(string) ? value : mt.IsEnum ? Enum.Parse(mt, value, true) : Convert.ChangeType(value, mt, System.Globalization.CultureInfo.InvariantCulture);
			if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
		}

		/// <summary>True when the object or one of its parents already holds that type (no endless nesting).</summary>
		static bool OnPath(GameObject go, Type ft)
		{
			if (ft == typeof(GameObject) || ft.Assembly == typeof(Object).Assembly) return false;
			for (Transform tr = go.transform; tr != null; tr = tr.parent)
				if (tr.gameObject.GetComponent(ft) != null) return true;
			return false;
		}

		static void Wire(GameObject go, int depth)
		{
			foreach (Component c in go.components.ToArray())
				foreach (FieldInfo f in Serialization.Fields(c.GetType()))
				{
					if (!Serialization.IsUserField(f) || !Serialization.IsSerialized(f)) continue;
					Type ft = f.FieldType;
					bool isGo = ft == typeof(GameObject);
					if (!isGo && (!typeof(Component).IsAssignableFrom(ft) || ft.IsAbstract)) continue;
					Object current = f.GetValue(c) as Object;
					if (current != null || depth >= MaxDepth || OnPath(go, ft)) continue;
					// A child of that name made by an earlier line is used rather than a second one.
					Transform named = go.transform.Find(f.Name);
					GameObject child = named != null ? named.gameObject : new GameObject(f.Name, true);
					if (named == null) child.transform.SetParent(go.transform);
					Component held = isGo ? null : child.GetComponent(ft);
					f.SetValue(c, isGo ? (object)child : held ?? Lifecycle.AddComponent(child, ft, false));
					Wire(child, depth + 1);
				}
		}
	}

	/// <summary>Which fields Unity would save: for the project's scripts, public or [SerializeField] fields; for the stand-ins' own types, their state.</summary>
	internal static class Serialization
	{
		const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly stubs = typeof(Object).Assembly;
		static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();

		static bool IsCore(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject) || t == typeof(ScriptableObject);
		}

		/// <summary>Instance fields of the type and its bases, the engine's own bookkeeping left out.</summary>
		internal static List<FieldInfo> Fields(Type type)
		{
			List<FieldInfo> list;
			if (fields.TryGetValue(type, out list)) return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != null && !IsCore(t); t = t.BaseType)
				list.AddRange(t.GetFields(Declared));
			fields[type] = list;
			return list;
		}

		internal static bool IsUserField(FieldInfo f) { return f.DeclaringType.Assembly != stubs; }

		internal static bool IsSerialized(FieldInfo f)
		{
			Type ft = f.FieldType;
			if (typeof(Delegate).IsAssignableFrom(ft) || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!IsUserField(f))
				return ft.IsValueType || ft == typeof(string) || ft.IsArray || typeof(Object).IsAssignableFrom(ft) || IsList(ft) || typeof(UnityEvent).IsAssignableFrom(ft);
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }

		/// <summary>As the serializer leaves them: the scripts' serialized strings, arrays and lists are empty, not null.</summary>
		internal static void FillDefaults(object obj)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
			{
				if (!IsUserField(f) || !IsSerialized(f) || f.GetValue(obj) != null) continue;
				Type ft = f.FieldType;
				if (ft == typeof(string)) f.SetValue(obj, "");
				else if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(obj, Array.CreateInstance(ft.GetElementType(), 0));
				else if (IsList(ft)) f.SetValue(obj, Activator.CreateInstance(ft));
			}
		}

		/// <summary>Copies the serialized fields; references to objects inside the copied hierarchy point to their copies.</summary>
		internal static void CopyFields(object source, object target, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(source.GetType()))
				if (IsSerialized(f)) f.SetValue(target, Remap(f.GetValue(source), map));
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			object mapped;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			UnityEvent ev = value as UnityEvent;
			if (ev != null)
			{
				UnityEvent copy = (UnityEvent)Activator.CreateInstance(value.GetType(), true);
				foreach (PersistentCall p in ev.persistentCalls)
					copy.persistentCalls.Add(new PersistentCall((Object)Remap(p.target, map), p.method, (Object)Remap(p.argument, map)));
				return copy;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				if (array.Rank == 1 && !array.GetType().GetElementType().IsValueType)
					for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (IsList(value.GetType()))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value) list.Add(Remap(item, map));
				return list;
			}
			return value;
		}

		/// <summary>Fills the asset's serialized fields from a JSON object of field name to value.</summary>
		internal static void FromJson(object target, string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
				Fill(target, doc.RootElement);
		}

		static void Fill(object target, JsonElement obj)
		{
			List<FieldInfo> list = Fields(target.GetType());
			foreach (JsonProperty p in obj.EnumerateObject())
			{
				FieldInfo field = list.Find(f => f.Name == p.Name && IsSerialized(f));
				if (field == null) { Debug.LogWarning(target.GetType().Name + ": no serialized field " + p.Name); continue; }
				field.SetValue(target, Read(p.Value, field.FieldType));
			}
		}

		/// <summary>A JSON value as the field's type: numbers, strings, bools, enums (name or number), arrays, lists, serializable classes and structs.</summary>
		static object Read(JsonElement e, Type type)
		{
			if (e.ValueKind == JsonValueKind.Null || typeof(Object).IsAssignableFrom(type)) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
			if (type == typeof(bool)) return e.GetBoolean();
			if (type.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(type, e.GetString(), true) : Enum.ToObject(type, e.GetInt64());
			if (type.IsPrimitive) return Convert.ChangeType(e.GetDouble(), type, System.Globalization.CultureInfo.InvariantCulture);
			if (type.IsArray || IsList(type))
			{
				Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(item));
				foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, item));
				if (!type.IsArray) return list;
				Array array = Array.CreateInstance(item, list.Count);
				list.CopyTo(array, 0);
				return array;
			}
			object value = Activator.CreateInstance(type, true);
			Fill(value, e);
			return value;
		}
	}
}
