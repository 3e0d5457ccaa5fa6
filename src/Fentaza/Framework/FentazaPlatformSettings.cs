/*
 * Serves the game's platform settings through static read-only properties, each reading one field
 * of a single lazily created instance. The first read loads the named asset from Resources and
 * caches it in a static field. If nothing loads, a new in-memory instance carrying the field
 * defaults is cached instead, so later reads reuse it without going back to Resources.
 */
using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// The game's platform settings, read from the "FentazaPlatformSettings" asset under Resources;
	/// without one, the defaults below apply.
	/// </summary>
	public class FentazaPlatformSettings : ScriptableObject
	{
		private const string fentazaPlatformSettingsAssetName = "FentazaPlatformSettings";
		private static FentazaPlatformSettings _instance;

		private static FentazaPlatformSettings Instance
		{
			get
			{
				if (_instance == null)
				{
					// Resources.Load returns null when no asset with this name sits under a
					// Resources folder, and the as cast gives null for an asset of another type;
					// either case falls through to the fallback.
					_instance = Resources.Load (fentazaPlatformSettingsAssetName) as FentazaPlatformSettings;
					if (_instance == null) {
						_instance = ScriptableObject.CreateInstance<FentazaPlatformSettings> ();
					}
				}

				return _instance;
			}
		}

		public static string GAME_APP_ID { get { return Instance._gameAppId; } }
		public static string GAME_APP_SECRET { get { return Instance._gameAppSecret; } }
		public static string BUNDLE_ID { get { return Instance._bundleId; } }
		public static string GAME_NAME { get { return Instance._gameName; } }
		public static string GAME_PHOTO { get { return Instance._gamePhoto; } }
		public static string GAME_DEFAULT_LANGUAGE { get { return Instance._gameDefaultLanguage; } }
		public static string GAME_DEFAULT_COUNTRY { get { return Instance._gameDefaultCountry; } }
		public static bool ENABLE_AUTO_LOGIN { get { return Instance._enableAutoLogin; } }
		public static bool ENABLE_TOAST_CLICK { get { return Instance._enableToastClick; } }
		public static float TOAST_TIMEOUT_SECOND { get { return Instance._toastTimeoutSecond; } }

		/// <summary>
		/// Serialized private fields are set in the inspector and stored with the asset, but are
		/// read only through the static properties; a fallback instance keeps these initial values,
		/// e.g. an empty app id and a 2-second toast timeout.
		/// </summary>
		[SerializeField]
		private string _gameAppId = string.Empty;
		[SerializeField]
		private string _gameAppSecret = string.Empty;
		[SerializeField]
		private string _bundleId = string.Empty;
		[SerializeField]
		private string _gameName = string.Empty;
		[SerializeField]
		private string _gamePhoto = string.Empty;
		[SerializeField]
		private string _gameDefaultLanguage = "english";
		[SerializeField]
		private string _gameDefaultCountry = "ID";
		[SerializeField]
		private bool _enableAutoLogin = true;
		[SerializeField]
		private bool _enableToastClick = true;
		[SerializeField]
		private float _toastTimeoutSecond = 2f;
	}
}
