using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// Object pools keyed by prefab: Spawn reuses a recycled copy or instantiates a new one,
	/// Recycle hides a spawned copy and returns it to its prefab's pool.
	/// </summary>
	public static class ObjectPoolExtensions
	{
		private static readonly Dictionary<Component, Stack<Component>> pools = new Dictionary<Component, Stack<Component>>();
		private static readonly Dictionary<Component, Component> spawnedFrom = new Dictionary<Component, Component>();

		public static void CreatePool<T>(this T prefab) where T : Component
		{
			if (!pools.ContainsKey(prefab)) {
				pools[prefab] = new Stack<Component>();
			}
		}

		public static T Spawn<T>(this T prefab) where T : Component
		{
			CreatePool(prefab);
			Stack<Component> pool = pools[prefab];
			T obj = null;
			while (obj == null && pool.Count > 0) {
				obj = pool.Pop() as T;
			}
			if (obj == null) {
				obj = (T)Object.Instantiate(prefab);
			}
			spawnedFrom[obj] = prefab;
			obj.gameObject.SetActive(true);
			return obj;
		}

		public static void Recycle<T>(this T obj) where T : Component
		{
			Component prefab;
			if (obj == null) return;
			if (!spawnedFrom.TryGetValue(obj, out prefab)) {
				Object.Destroy(obj.gameObject);
				return;
			}
			spawnedFrom.Remove(obj);
			obj.gameObject.SetActive(false);
			obj.transform.SetParent(null);
			pools[prefab].Push(obj);
		}
	}
}
