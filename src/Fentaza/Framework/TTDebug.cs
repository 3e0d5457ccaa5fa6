using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// The SDK's log, tagged so its lines stand out from the game's.
	/// </summary>
	public static class TTDebug
	{
		public static void Log(string message)
		{
			Debug.Log("[Fentaza] " + message);
		}
	}
}
