using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Fentaza.Framework.Internal;
using Fentaza.Framework.Utilities;

namespace Fentaza.Framework
{
	public class FentazaGiftingSettings : ScriptableObject
	{
		private const string fentazaGiftingSettingsAssetName = "FentazaGiftingSettings";
		private const string fentazaGiftingSettingsPath = "Fentaza Configuration/Resources";
		private const string fentazaGiftingSettingsAssetExtension = ".asset";
		private static FentazaGiftingSettings _instance;

		[SerializeField]
		private List<FentazaGiftingRecord> _fentazaGifting = new List<FentazaGiftingRecord>();

		/// <summary>
		/// A missing asset yields an empty record list, so every lookup returns false.
		/// </summary>
		private static FentazaGiftingSettings Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Resources.Load (fentazaGiftingSettingsAssetName) as FentazaGiftingSettings;
					if (_instance == null) {
						_instance = ScriptableObject.CreateInstance<FentazaGiftingSettings> ();
					}
				}

				return _instance;
			}
		}




		/// <summary>
		/// Tries the get facebook item identifier from Fentaza Gifting Record using given item name key.
		/// </summary>
		/// <returns><c>true</c>, if get facebook item identifier was found in Fentaza Gifting Record, <c>false</c> otherwise.</returns>
		/// <param name="itemNameKey">Item name key.</param>
		/// <param name="facebookItemId">Facebook item identifier.</param>
		public static bool TryGetFacebookItemId(string itemNameKey, out string facebookItemId)
		{
			try {
				// Single throws when no record matches, or when two records share the key under
				// current-culture, case-insensitive comparison. A record with a null key also
				// throws. Each case lands in the catch and returns false.
				facebookItemId = Instance._fentazaGifting.Single(item => item.itemNameKey.Equals(itemNameKey, System.StringComparison.CurrentCultureIgnoreCase)).facebookItemId;
			} catch {
				facebookItemId = string.Empty;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Tries the get fentaza inventory identifier from Fentaza Gifting Records using given item name key.
		/// </summary>
		/// <returns><c>true</c>, if get fentaza inventory identifier was found in Fentaza gifting records, <c>false</c> otherwise.</returns>
		/// <param name="itemNameKey">Item name key.</param>
		/// <param name="fentazaInvetoryId">Fentaza invetory identifier.</param>
		public static bool TryGetFentazaInventoryId(string itemNameKey, out string fentazaInvetoryId)
		{
			try {
				// Same matching rule as TryGetFacebookItemId: zero, duplicate or null-key records
				// all give false and an empty id.
				fentazaInvetoryId = Instance._fentazaGifting.Single(item => item.itemNameKey.Equals(itemNameKey, System.StringComparison.CurrentCultureIgnoreCase)).fentazaInventoryId;
			} catch {
				fentazaInvetoryId = string.Empty;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gets Fentaza gifting records.
		/// </summary>
		/// <value>The fentaza gifting records.</value>
		public List<FentazaGiftingRecord> fentazaGifting
		{
			get { return _fentazaGifting; }
		}

		private static void DirtyEditor()
		{
		}
	}

	/// <summary>
	/// Lookups match itemNameKey case-insensitively, so keys differing only by case count as
	/// duplicates.
	/// </summary>
	[System.Serializable]
	public class FentazaGiftingRecord
	{
		public string itemNameKey;
		public string facebookItemId;
		public string fentazaInventoryId;
	}
}
