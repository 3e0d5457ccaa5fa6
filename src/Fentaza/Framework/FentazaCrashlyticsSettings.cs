/*
 * Stores the Crashlytics project API key in a ScriptableObject asset. It exposes the key
 * statically through a cached instance, loaded from Resources by name or created empty if nothing
 * loads, and lets an instance set the key, calling DirtyEditor only when the value changes.
 */
using UnityEngine;

namespace Fentaza.Framework
{
	public class FentazaCrashlyticsSettings : ScriptableObject
	{
		private const string fentazaCrashlyticsSettingsAssetName = "FentazaCrashlyticsSettings";
		private const string fentazaCrashlyticsSettingsPath = "Fentaza Configuration/Resources";
		private const string fentazaCrashlyticsSettingsAssetExtension = ".asset";
		private static FentazaCrashlyticsSettings _instance;

		private static FentazaCrashlyticsSettings Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Resources.Load (fentazaCrashlyticsSettingsAssetName) as FentazaCrashlyticsSettings;
					if (_instance == null) {
						_instance = ScriptableObject.CreateInstance<FentazaCrashlyticsSettings> ();
					}
				}

				return _instance;
			}
		}

		public static string PROJECT_API_KEY {
			get {
				// Returns string.Empty when no settings asset was found.
				return Instance._projectAPIkey;
			}
		}
		
		[SerializeField]
		private  string _projectAPIkey = string.Empty;

		public string ProjectAPIkey
		{
			get { return _projectAPIkey; }
			set
			{
				if (_projectAPIkey != value)
				{
					_projectAPIkey = value;
					DirtyEditor();
				}
			}
		}

		private static void DirtyEditor()
		{
		}
	}
}
