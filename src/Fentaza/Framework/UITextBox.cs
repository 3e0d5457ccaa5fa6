using UnityEngine;

namespace Fentaza.Framework{
	/**
	 * Simple wrapper class for Text UI Elements which
	 * can be made up of several items.
	 * Reason for this class is because TT custom rich text tags
	 * do not work with multiple text components.
	 * */
	public class UITextBox : MonoBehaviour {

		/// <summary>
		/// Kept as a single text component so the custom tags render.
		/// </summary>
		public UIhtmlText	bodyText;

		public string text{
			get{
				return bodyText.text;
			}
			set{
				bodyText.text = value;
			}
		}


	}
}
