using System.Text.RegularExpressions;
using UnityEngine;

namespace Fentaza.Framework
{
	public static class TTUIUtility
	{
		/// <summary>Layout of the test screens' GUILayout buttons.</summary>
		public static GUILayoutOption[] buttonLayoutOption = { GUILayout.Height(60) };

		/// <summary>
		/// False, with the message shown on the field, when the field is empty or holds no e-mail
		/// address (same check as the e-mail modals).
		/// </summary>
		public static bool IsInputFieldContentIsEmail(TTInputField inputField, string emptyMessage, string wrongFormatMessage)
		{
			if (string.IsNullOrEmpty(inputField.text))
			{
				inputField.ShowError(emptyMessage);
				return false;
			}

			if (Regex.IsMatch(inputField.text, @"^(?("")("".+?(?<!\\)""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase))
			{
				return true;
			}

			inputField.ShowError(wrongFormatMessage);
			return false;
		}
	}
}
