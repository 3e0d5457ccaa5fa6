/*
 * Maps achievement keys to achievement ids from key/id records stored in a ScriptableObject asset.
 * A cached instance is loaded from Resources on first use, and the static TryGetAchievementId
 * reads its records, so callers never handle the asset themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fentaza.Framework {
    public class FentazaAchievementSettings : ScriptableObject {

        #region Constants
        private const string fentazaAchievementSettingsAssetName = "FentazaAchievementSettings";
        private const string fentazaAchievementSettingsPath = "Fentaza Configuration/Resources";
        private const string fentazaAchievementSettingsAssetExtension = ".asset";
        #endregion

        #region Singleton properties
        private static FentazaAchievementSettings _instance;	
		#endregion
	
        #region Public serialized attributes 
        [SerializeField] private List<FentazaAchievementRecord> _fentazaAchievements = new List<FentazaAchievementRecord>();			
		#endregion

        #region Singleton properties
        /// <summary>
        /// Loads the asset by name from Resources once and caches it; if none exists, an empty
        /// in-memory instance is used instead, so every lookup then returns false rather than
        /// throwing.
        /// </summary>
        static FentazaAchievementSettings Instance {
            get {
                if(_instance == null){

                    _instance = Resources.Load(fentazaAchievementSettingsAssetName) as FentazaAchievementSettings;

                    if(_instance == null){
                        _instance = ScriptableObject.CreateInstance<FentazaAchievementSettings>();
                    }

                }
                return _instance;
            }
        }		
		#endregion
		#region Public properties
        public List<FentazaAchievementRecord> fentazaAchievements {
            get {
                return _fentazaAchievements;
            }
        }		
		#endregion

		#region Public static methods
        /// <summary>
        /// Keys compare case-insensitively in the current culture, so "Boss" finds a record keyed
        /// "boss". Single throws on zero or several matches, or on reaching a record with a null
        /// key; the catch maps each of these to false with an empty id.
        /// </summary>
        public static bool TryGetAchievementId(string achievementKey, out string achievementId) {
            try {
                achievementId = Instance._fentazaAchievements.Single(item => item.achievementKey.Equals(achievementKey, StringComparison.CurrentCultureIgnoreCase)).achievementId;
            } catch {
                achievementId = string.Empty;
                return false;
            }
            return true;
        }		
		#endregion


    }

    [Serializable]
    public class FentazaAchievementRecord {
        public string achievementKey;
        public string achievementId;
    }
}
