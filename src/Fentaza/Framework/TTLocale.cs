/*
 * Resolves the country and a lowercase language name; each call queries the Android locale
 * detector and falls back to the platform defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Fentaza.Framework
{
  public class TTLocale
  {
    
    /// <summary>
    /// Keys are matched case-sensitively, so "en" and "English" map to a name, but "EN" falls back
    /// to the default.
    /// </summary>
    private static Dictionary<string, string> languageDictionary = new Dictionary<string, string>()
    {
      {"id", "indonesian"},
      {"indonesian", "indonesian"},
      {"en", "english"},
      {"eng", "english"},
      {"English", "english"}
    };

    public TTLocale () { }
			
    public static string Country
    {
      get {

        // Get value
        string detectedCountry = DetectLocale.DetectCountry();

        // A null or empty detection result uses the configured default country.
        if (string.IsNullOrEmpty (detectedCountry)) {
          detectedCountry = FentazaPlatformSettings.GAME_DEFAULT_COUNTRY;
        }

        return detectedCountry;
      }
    }

		
    public static string Language
    {
      get { 
        string detectedLanguage = DetectLocale.DetectLanguage();
        string language = FentazaPlatformSettings.GAME_DEFAULT_LANGUAGE;
        string mappedLanguage;

        // TryGetValue throws on a null key, so a null detected language skips the lookup.
        if (detectedLanguage != null && languageDictionary.TryGetValue(detectedLanguage, out mappedLanguage))
        {
          language = mappedLanguage;
        }

        // Both mapped and default names are lowercased, e.g. a default of "English" returns
        // "english".
        return language.ToLower();
      }
    }
  }
}
