/*
 * Holds Amazon-related configuration strings in a ScriptableObject asset: identity pool, app id,
 * Android and iOS application ARNs, and Google console project id. The static getters read from
 * one cached instance, which is loaded from Resources by asset name or, if no asset loads, created
 * empty with every field at string.Empty. The instance properties edit whichever object they are
 * called on and call DirtyEditor only when a value actually changes.
 */
using UnityEngine;

namespace Fentaza.Framework
{
	public class FentazaAmazonSettings : ScriptableObject
	{
		private const string fentazaAmazonSettingsAssetName = "FentazaAmazonSettings";
		private const string fentazaAmazonSettingsPath = "Fentaza Configuration/Resources";
		private const string fentazaAmazonSettingsAssetExtension = ".asset";
		public const string ACCESS_KEY = "YOUR_AWS_ACCESS_KEY";
		public const string ACCESS_SECRET = "YOUR_AWS_ACCESS_SECRET";

		private static FentazaAmazonSettings _instance;

		private static FentazaAmazonSettings Instance
		{
			get
			{
				if (_instance == null)
				{
					// Resources.Load yields null when no asset has this name, and the as cast
					// yields null when the asset is of another type. Either case falls through to
					// CreateInstance, so the static getters return empty strings instead of
					// throwing.
					_instance = Resources.Load (fentazaAmazonSettingsAssetName) as FentazaAmazonSettings;
					if (_instance == null) {
						_instance = ScriptableObject.CreateInstance<FentazaAmazonSettings> ();
					}
				}

				return _instance;
			}
		}

		public static string IDENTITY_POOL_ID {
			get {
				return Instance._identityPoolId;
			}
		}

		public static string APP_ID {
			get {
				return Instance._appId;
			}
		}

		/// <summary>
		/// Only the Android ARN is exposed statically; the iOS ARN can be read only through the
		/// iOSArn instance property.
		/// </summary>
		public static string APPLICATION_ARN {
			get {
				return Instance._AndroidApplicationArn;
			}
		}

		public static string GOOGLE_CONSOLE_PROJECT_ID {
			get {
				return Instance._googleConsoleProjectId;
			}
		}


		[SerializeField]
		private  string _identityPoolId = string.Empty;
		
		[SerializeField]
		private  string _appId = string.Empty;
		
		[SerializeField]
		private  string _AndroidApplicationArn = string.Empty;

		[SerializeField]
		private  string _iOSApplicationArn = string.Empty;
		
		[SerializeField]
		private  string _googleConsoleProjectId = string.Empty;

		public string IdentityPoolID
		{
			get { return _identityPoolId; }
			set
			{
				// Assigning an equal value is a no-op, so DirtyEditor runs only on real changes;
				// the other setters follow the same rule.
				if (_identityPoolId != value)
				{
					_identityPoolId = value;
					DirtyEditor();
				}
			}
		}

		public string AppId
		{
			get { return _appId; }
			set
			{
				if (_appId != value)
				{
					_appId = value;
					DirtyEditor();
				}
			}
		}

		public string AndroidArn
		{
			get { return _AndroidApplicationArn; }
			set
			{
				if (_AndroidApplicationArn != value)
				{
					_AndroidApplicationArn = value;
					DirtyEditor();
				}
			}
		}
		
		public string iOSArn
		{
			get { return _iOSApplicationArn; }
			set
			{
				if (_iOSApplicationArn != value)
				{
					_iOSApplicationArn = value;
					DirtyEditor();
				}
			}
		}
		
		public string GoogleConsoleProjectId
		{
			get { return _googleConsoleProjectId; }
			set
			{
				if (_googleConsoleProjectId != value)
				{
					_googleConsoleProjectId = value;
					DirtyEditor();
				}
			}
		}
		
		private static void DirtyEditor()
		{
		}
	}
}
