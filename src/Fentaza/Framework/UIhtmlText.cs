/*
 * Converts a small HTML subset into Unity rich text: setting text rewrites strong, em and p tags,
 * then turns ul and ol blocks into dash or numbered lines.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	[RequireComponent(typeof(Text))]
	public class UIhtmlText : MonoBehaviour
	{
		private Text textObject;
		private string _text;

		/// <summary>
		/// Matches a whole list whose li items sit back to back with no whitespace between them;
		/// group 1 is the list tag, and group 2 captures each item.
		/// </summary>
		private string listPattern = "<(ul|ol)>(<li>.*?</li>)+?</\\1>";

    public string text 
		{
			get { 
				return _text; 
			}
			set {
				_text = value;

				RenderText();
				RenderList();
			}
		}

		private void Awake()
		{
			textObject = GetComponent<Text>();
		}

		private void RenderText()
		{
			_text = Regex.Replace(text, "<strong>(.*?)</strong>", "<b>$1</b>");
			_text = Regex.Replace(text, "<em>(.*?)</em>", "<i>$1</i>");
			_text = Regex.Replace(text, "<p>(.*?)</p>", "$1");

			textObject.text = _text;
		}

		private void RenderList()
		{
			string str = Regex.Replace(text, listPattern, match => {
				string listText = string.Empty;

				if (match.Groups[1].Value.Equals("ol"))
				{
					int listNumber = 1;

					foreach (Capture cap in match.Groups[2].Captures)
					{
						// Numbering restarts at 1 for each ordered list, e.g.
						// <ol><li>a</li><li>b</li></ol> becomes "1. a\n2. b\n".
						listText += string.Format("{0}. {1}\n", listNumber++, Regex.Replace(cap.Value, "<li>(.*?)</li>", "$1"));
					}
				}
				else
				{
					foreach (Capture cap in match.Groups[2].Captures)
					{
						listText += string.Format("{0} {1}\n", "-", Regex.Replace(cap.Value, "<li>(.*?)</li>", "$1"));
					}
				}

				return listText;
			});

			Debug.Log(str);

			_text = str;
			textObject.text = _text;
		}
	}
}
