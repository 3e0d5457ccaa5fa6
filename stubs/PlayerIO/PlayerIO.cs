// Stand-in for the Player.IO client (PlayerIOClient namespace, plus the playerio namespace): a plain stand-in
// with an in-memory BigDB. Connect and every BigDB call answer on a later frame (UnityEngine.UnityHost.Post);
// objects live in memory for the process.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PlayerIOClient
{
	public delegate void Callback<T>(T value);

	public static class PlayerIO
	{
		public static void UnityInit(MonoBehaviour behaviour)
		{
		}

		/// <summary>
		/// Connect always succeeds here. connectionId, auth and partnerId are ignored and
		/// errorCallback is never called, whereas the real Connect contacts the Player.IO servers
		/// and reports a failed connection or authentication through errorCallback.
		/// </summary>
		public static void Connect(string gameId, string connectionId, string userId, string auth, string partnerId,
			Callback<Client> successCallback, Callback<PlayerIOError> errorCallback)
		{
			Debug.Log("[Player.IO stand-in] Connect " + gameId + " as " + userId);
			var client = new Client(gameId, userId);
			UnityHost.Post(() => { if (successCallback != null) successCallback(client); });
		}
	}

	public class PlayerIOError : Exception
	{
		public PlayerIOError(string message) : base(message)
		{
		}

		public override string ToString()
		{
			return "PlayerIOError: " + Message;
		}
	}

	public class Connection
	{
	}

	public class Client
	{
		internal Client(string gameId, string userId)
		{
			BigDB = new BigDB();
			GameFS = new GameFS(gameId);
		}

		public BigDB BigDB { get; private set; }
		public GameFS GameFS { get; private set; }
	}

	public class GameFS
	{
		readonly string gameId;

		internal GameFS(string gameId)
		{
			this.gameId = gameId;
		}

		/// <summary>
		/// The host here is an example domain, so the URL serves no file, unlike the real GameFS,
		/// whose URLs point at the game's uploaded files.
		/// </summary>
		public string GetUrl(string path)
		{
			return "https://gamefs.playerio.example/" + gameId + path;
		}
	}

	public class BigDB
	{
		// table -> key -> object, shared by every client of the process.
		static readonly Dictionary<string, Dictionary<string, DatabaseObject>> tables = new Dictionary<string, Dictionary<string, DatabaseObject>>();
		static int nextKey;

		static Dictionary<string, DatabaseObject> Table(string name)
		{
			lock (tables)
			{
				Dictionary<string, DatabaseObject> table;
				if (!tables.TryGetValue(name, out table))
					tables[name] = table = new Dictionary<string, DatabaseObject>();
				return table;
			}
		}

		public void CreateObject(string table, string key, DatabaseObject obj, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			Dictionary<string, DatabaseObject> rows = Table(table);
			if (key == null)
				key = "auto" + (++nextKey);
			if (rows.ContainsKey(key))
			{
				var error = new PlayerIOError("UniqueConstraintViolation: an object with key '" + key + "' already exists in table '" + table + "'");
				UnityHost.Post(() => { if (errorCallback != null) errorCallback(error); });
				return;
			}
			DatabaseObject stored = (obj ?? new DatabaseObject()).Copy();
			stored.Table = table;
			stored.Key = key;
			rows[key] = stored;
			DatabaseObject result = stored.Copy();
			UnityHost.Post(() => { if (successCallback != null) successCallback(result); });
		}

		/// <summary>Answers null when no object has that key, as BigDB does.</summary>
		public void Load(string table, string key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
		{
			DatabaseObject found;
			DatabaseObject result = Table(table).TryGetValue(key, out found) ? found.Copy() : null;
			UnityHost.Post(() => { if (successCallback != null) successCallback(result); });
		}

		/// <summary>
		/// Objects of the table ordered by the index's property, from start to stop (null = open), at most limit.
		/// The index "byX" orders by property "x" (its name without "by", first letter in lower case).
		/// </summary>
		public void LoadRange(string table, string index, object[] indexPath, object start, object stop, int limit,
			Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
		{
			// indexPath is ignored and the order is always ascending on a single property, whereas
			// real BigDB indexes are defined for the table, may span several properties (with
			// indexPath fixing the leading ones) and may sort descending.
			string property = index;
			if (property.StartsWith("by", StringComparison.Ordinal) && property.Length > 2)
				property = char.ToLowerInvariant(property[2]) + property.Substring(3);
			var result = Table(table).Values
				.Where(o => o.Contains(property))
				.Where(o => start == null || Compare(o.Get(property), start) >= 0)
				.Where(o => stop == null || Compare(o.Get(property), stop) <= 0)
				.OrderBy(o => o.Get(property), Comparer<object>.Create(Compare))
				.Take(limit)
				.Select(o => o.Copy())
				.ToArray();
			UnityHost.Post(() => { if (successCallback != null) successCallback(result); });
		}

		static int Compare(object a, object b)
		{
			if (a is string || b is string)
				return string.CompareOrdinal(Convert.ToString(a), Convert.ToString(b));
			if (a is DateTime && b is DateTime)
				return ((DateTime)a).CompareTo((DateTime)b);
			return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
		}
	}

	/// <summary>A BigDB object: named properties, read and written with dotted paths ("questions_0.id").</summary>
	public class DatabaseObject
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public string Table { get; internal set; }
		public string Key { get; internal set; }

		public DatabaseObject Set(string property, int value) { return SetValue(property, value); }
		public DatabaseObject Set(string property, string value) { return SetValue(property, value); }
		public DatabaseObject Set(string property, bool value) { return SetValue(property, value); }
		public DatabaseObject Set(string property, DateTime value) { return SetValue(property, value); }
		public DatabaseObject Set(string property, DatabaseObject value) { return SetValue(property, value); }

		public int GetInt(string propertyExpression) { return Convert.ToInt32(Get(propertyExpression)); }
		public string GetString(string propertyExpression) { return (string)Get(propertyExpression); }

		public bool Contains(string propertyExpression)
		{
			object value;
			return TryGet(propertyExpression, out value);
		}

		internal object Get(string propertyExpression)
		{
			object value;
			if (!TryGet(propertyExpression, out value))
				throw new PlayerIOError("Property does not exist: " + propertyExpression);
			return value;
		}

		bool TryGet(string path, out object value)
		{
			value = null;
			DatabaseObject owner = this;
			string[] parts = path.Split('.');
			for (int i = 0; i < parts.Length; i++)
			{
				if (owner == null || !owner.properties.TryGetValue(parts[i], out value))
					return false;
				if (i < parts.Length - 1)
					owner = value as DatabaseObject;
			}
			return true;
		}

		DatabaseObject SetValue(string path, object value)
		{
			DatabaseObject owner = this;
			string[] parts = path.Split('.');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				object child;
				if (!owner.properties.TryGetValue(parts[i], out child) || !(child is DatabaseObject))
					owner.properties[parts[i]] = child = new DatabaseObject();
				owner = (DatabaseObject)child;
			}
			owner.properties[parts[parts.Length - 1]] = value;
			return this;
		}

		internal DatabaseObject Copy()
		{
			var copy = new DatabaseObject { Table = Table, Key = Key };
			foreach (var pair in properties)
			{
				var inner = pair.Value as DatabaseObject;
				copy.properties[pair.Key] = inner != null ? inner.Copy() : pair.Value;
			}
			return copy;
		}
	}
}

namespace playerio
{
	/// <summary>Only here so that `using playerio;` resolves; the code uses nothing from it.</summary>
	public static class PlayerIONamespace
	{
	}
}
