/*
 * Looks up a localized string by loading a per-language JSON text asset from Resources on every
 * call and reading the lowercased key name.
 */
using System;
using UnityEngine;
using LitJson;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	[Implements(typeof(ITTLocalization), strange.extensions.injector.api.InjectionBindingScope.SINGLE_CONTEXT)]
	public class TTLocalization : ITTLocalization
	{
		public TTLocalization () { }

		private string resourcePathName { 
			get { 
				return "Localization/TTLocalizedStrings_" + TTLocale.Language;
			}
		}

		public string GetString(TTLocalizationKey key)
		{
			// Get string to display
			string jsonKey = key.ToString().ToLower();

			var textAsset = UnityEngine.Resources.Load<TextAsset>(resourcePathName);
			var jsonData = JsonMapper.ToObject(textAsset.text);
			// A key that is absent from the file returns its lowercased name, so untranslated text
			// shows as that name.
			return jsonData.Keys.Contains(jsonKey) ? (string)jsonData[jsonKey] : jsonKey;
		}
	}
}
