using System;
using System.Globalization;
using System.IO;
using Fentaza.Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	/// <summary>F21: localized texts (TTLocalization through a LocalizationConverter under the SDK's context root).</summary>
	public class LocalizationTests : MiscTest
	{
		readonly string resources = UnityHost.ResourcesPath;

		public override void Dispose()
		{
			UnityHost.ResourcesPath = resources;
			base.Dispose();
		}

		Text Label(GameObject root, string key, string text = "")
		{
			GameObject go = new GameObject("Label " + key);
			go.transform.SetParent(root.transform);
			Text label = go.AddComponent<Text>();
			label.text = text;
			go.AddComponent<LocalizationConverter>().key = key;
			return label;
		}

		[Fact] // F21 (the device language is the process's culture: none set gives the default, English; an Indonesian one Indonesian)
		public void ConverterShowsTheStringFromTheDeviceLanguagesFile()
		{
			GameObject root = Start("demo");
			Text label = Label(root, "you_win");
			Host.Step();
			Assert.Equal("You win!", label.text);
			CultureInfo.CurrentCulture = new CultureInfo("id-ID");
			label = Label(root, "you_win");
			Host.Step();
			Assert.Equal("Anda menang!", label.text);
		}

		[Fact] // F21: a key missing from the language file shows the key's name; keys match in any case; no key keeps the text
		public void MissingKeyShowsItsNameKeysMatchInAnyCaseAndNoKeyKeepsTheText()
		{
			GameObject root = Start("demo");
			string copy = Path.Combine(DataPath, "Resources");
			Directory.CreateDirectory(Path.Combine(copy, "Localization"));
			string file = Path.Combine("Localization", "TTLocalizedStrings_english.json");
			File.WriteAllText(Path.Combine(copy, file), File.ReadAllText(Path.Combine(resources, file)).Replace("\"you_win\"", "\"you_won\""));
			UnityHost.ResourcesPath = copy;

			Text missing = Label(root, "YOU_WIN"), other = Label(root, "You_Lose"), none = Label(root, "", "kept");
			Host.Step();
			Assert.Equal("you_win", missing.text);
			Assert.Equal("You lose", other.text);
			Assert.Equal("kept", none.text);
		}
	}
}
