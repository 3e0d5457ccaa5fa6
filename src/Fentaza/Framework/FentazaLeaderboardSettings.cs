using System.Linq;
using System.Collections.Generic;
using UnityEngine;

using Fentaza.Framework.Internal;
using Fentaza.Framework.MiniJSON;

namespace Fentaza.Framework
{
	public class FentazaLeaderboardSettings : ScriptableObject 
	{
		private const string fentazaLeaderboardSettingsAssetName = "FentazaLeaderboardSettings";
		private const string fentazaLeaderboardSettingsPath = "Fentaza Configuration/Resources";
		private const string fentazaLeaderboardSettingsAssetExtension = ".asset";
		private static FentazaLeaderboardSettings _instance;

		[SerializeField]
		private List<FentazaLeaderboardRecord> _fentazaLeaderboard = new List<FentazaLeaderboardRecord>();

		private static FentazaLeaderboardSettings Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Resources.Load (fentazaLeaderboardSettingsAssetName) as FentazaLeaderboardSettings;
					if (_instance == null) {
						_instance = ScriptableObject.CreateInstance<FentazaLeaderboardSettings> ();
					}
				}

				return _instance;
			}
		}

		/// <summary>
		/// Tries the get leaderboard identifier.
		/// </summary>
		/// <returns><c>true</c>, if get leaderboard identifier was found in Fentaza Leaderboard Records, <c>false</c> otherwise.</returns>
		/// <param name="leaderboardKey">Leaderboard key.</param>
		/// <param name="leaderboardId">Leaderboard identifier.</param>
		public static bool TryGetLeaderboardId(string leaderboardKey, out string leaderboardId)
		{
			try {
				// FirstOrDefault yields null when nothing matches, and reading leaderboardID from
				// it throws, which returns false. Duplicate keys do not fail here: the first
				// record in list order wins.
				leaderboardId = Instance._fentazaLeaderboard.FirstOrDefault(item => item.leaderboardKey.Equals(leaderboardKey, System.StringComparison.CurrentCultureIgnoreCase)).leaderboardID;
			} catch {
				leaderboardId = string.Empty;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Tries the get game scene name from Fentaza Leaderboard Record using given leaderboard ID.
		/// </summary>
		/// <returns><c>true</c>, if match making scene was found in Fentaza Leaderboard Record, <c>false</c> otherwise.</returns>
		/// <param name="leaderboardId">Leaderboard id.</param>
		/// <param name="sceneName">Scene name.</param>
		public static bool TryGetMatchmakingScene(string leaderboardId, out string sceneName)
		{
			try {
				// Returns false when no record or more than one record has this ID. Comparison is
				// current-culture and case-insensitive.
				sceneName = Instance._fentazaLeaderboard.Single(item => item.leaderboardID.Equals(leaderboardId, System.StringComparison.CurrentCultureIgnoreCase)).leaderboardMatchmakingLoadedSceneName;
			} catch {
				sceneName = string.Empty;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gets Fentaza Leaderboard Records.
		/// </summary>
		/// <value>The fentaza leaderboard.</value>
		public List<FentazaLeaderboardRecord> fentazaLeaderboard
		{
			get { return _fentazaLeaderboard; }
		}

	}

	/// <summary>
	/// leaderboardKey is the lookup key for the ID, and leaderboardID is the lookup key for the
	/// matchmaking scene.
	/// </summary>
	[System.Serializable]
	public class FentazaLeaderboardRecord
	{
		public string leaderboardKey;
		public string leaderboardID;
		public string leaderboardMatchmakingLoadedSceneName;
	}
}
