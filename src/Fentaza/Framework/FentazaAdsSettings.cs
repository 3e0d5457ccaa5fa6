using UnityEngine;
using GoogleMobileAds.Api;

namespace Fentaza.Framework
{
	public class FentazaAdsSettings : ScriptableObject
	{
		const string fentazaAdsSettingsAssetName = "FentazaAdsSettings";
		const string fentazaAdsSettingsPath = "Fentaza Configuration/Resources";
		const string fentazaAdsSettingsAssetExtension = ".asset";

		static FentazaAdsSettings _instance = null;

		public static AdRequest adRequest = new AdRequest.Builder().Build();

		private static FentazaAdsSettings Instance {
			get {
				if (_instance == null)
				{
					_instance = Resources.Load(fentazaAdsSettingsAssetName)as FentazaAdsSettings;
				
					if (_instance == null)
					{
						_instance = ScriptableObject.CreateInstance<FentazaAdsSettings>();
					}
				}
				
				return _instance;
			}


		}

		public static string UnityAdsGameId {
			get {
				string adsId = string.Empty;
#if UNITY_IOS
					adsId = Instance._unityAdsGameID_IOS;
#else
					adsId = Instance._unityAdsGameID_Android;
#endif
				return adsId;
			}
		}
		public static string GoogleMobileAdsBannerId {
			get {
				string adsId = "unused";
#if UNITY_IOS
					adsId = Instance._googleMobileAdsBannerId_IOS;
#else
					adsId = Instance._googleMobileAdsBannerId_Android;
#endif
				return adsId;
			}
		}
		public static string GoogleMobileAdsInterstitialId {
			get {
				string adsId = "unused";
#if UNITY_IOS
					adsId = Instance._googleMobileAdsInterstitial_IOS;
#else
					adsId = Instance._googleMobileAdsInterstitial_Android;
#endif
				return adsId;
			}
		}
		public static AdSize GoogleMobileAdsBannerSize {
			get {
				return Instance._googleBannerAdsSize;
			}
		}

		public static AdPosition GoogleMobileAdsBannerPosition{
			get{
				return Instance._googleBannerAdsPosition;
			}
		}

		[SerializeField]
		string _unityAdsGameID_IOS = string.Empty;
		
		[SerializeField]
		string _unityAdsGameID_Android = string.Empty;

		[SerializeField]
		string _googleMobileAdsBannerId_IOS = string.Empty;

		[SerializeField]
		string _googleMobileAdsBannerId_Android = string.Empty;

		[SerializeField]
		AdSize _googleBannerAdsSize = AdSize.SmartBanner;

		[SerializeField]
		AdPosition _googleBannerAdsPosition = AdPosition.Bottom;


		[SerializeField]
		string _googleMobileAdsInterstitial_IOS = string.Empty;

		[SerializeField]
		string _googleMobileAdsInterstitial_Android = string.Empty;



		#region Unity Ads

		public string UnityAdsIdIOS {
			get {
				return _unityAdsGameID_IOS;
			}
		}
		
		public string UnityAdsIDAndroid {
			get {
				return _unityAdsGameID_Android;
			}
		}
		
		public void SetUnityAdsIdIOS (string value) {
			if (_unityAdsGameID_IOS != value) {
				_unityAdsGameID_IOS = value;
				DirtyEditor();
			}
		}
		
		public void SetUnityAdsAndroid (string value) {
			if (_unityAdsGameID_Android != value) {
				_unityAdsGameID_Android = value;
				DirtyEditor();
			}
		}

		#endregion

		#region Google Ads

		// Banner Ads
		public string GoogleAdsBannerIdAndroid {
			get {
				return _googleMobileAdsBannerId_Android;
			}
		}

		public void SetGoogleBannerAndroid (string value) {
			if (_googleMobileAdsBannerId_Android != value) {
				_googleMobileAdsBannerId_Android = value;
				DirtyEditor();
			}
		}
		public string GoogleAdsBannerIdIOS {
			get {
				return _googleMobileAdsBannerId_IOS;
			}
		}
		
		public void SetGoogleBannerIOS (string value) {
			if (_googleMobileAdsBannerId_IOS != value) {
				_googleMobileAdsBannerId_IOS = value;
				DirtyEditor();
			}
		}


		// Interstitial Ads
		public string GoogleAdsInterstitialIdAndroid {
			get {
				return _googleMobileAdsInterstitial_Android;
			}
		}
		
		public void SetGoogleInterstitialAndroid (string value) {
			if (_googleMobileAdsInterstitial_Android != value) {
				_googleMobileAdsInterstitial_Android = value;
				DirtyEditor();
			}
		}

		public string GoogleAdsInterstitialIdIOS {
			get {
				return _googleMobileAdsInterstitial_IOS;
			}
		}
		
		public void SetGoogleAdsInterstitialIOS (string value) {
			if (_googleMobileAdsInterstitial_IOS != value) {
				_googleMobileAdsInterstitial_IOS = value;
				DirtyEditor();
			}
		}
		
		public AdPosition GoogleAdsBannerPosition {
			get {
				return _googleBannerAdsPosition;
			}
		}
		
		public void SetGoogleAdsBannerPosition (AdPosition value) {
			if (_googleBannerAdsPosition != value) {
				_googleBannerAdsPosition = value;
				DirtyEditor();
			}
		}

		#endregion

		static void DirtyEditor() {
#if UNITY_EDITOR
			UnityEditor.EditorUtility.SetDirty(FentazaAdsSettings.Instance);
#endif
		}


	}
}
