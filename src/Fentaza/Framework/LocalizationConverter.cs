/*
 * Fills a UI Text with the localized string for the enum name stored in key, once the view starts
 * and injection has supplied the localization service.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	[RequireComponent(typeof(Text))]
	public class LocalizationConverter : View
	{
		// Display
		public string key;

		// Components
		private Text localizedText;

		[Inject] public ITTLocalization localization { get; set; }

		protected override void Awake() {
			base.Awake ();
			localizedText = GetComponent<Text>();
		}

		// Called when the game object is started.
		protected override void  Start() {
			base.Start();
			Localize();
		}

		private void Localize()
		{
			if (string.IsNullOrEmpty(key)) {
				return;
			}

			// Parsing ignores case, so a key in any casing matches its enum member; a string that
			// matches no member makes Enum.Parse throw.
			TTLocalizationKey localizationKey = (TTLocalizationKey)Enum.Parse(typeof(TTLocalizationKey), key, true);

			localizedText.text = localization.GetString(localizationKey);
		}
	}
}
