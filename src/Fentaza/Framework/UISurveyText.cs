/*
 * Free-text survey question; UserAnswers always holds exactly one entry, the field's text, even
 * when that is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public class UISurveyText : UISurvey {
		public InputField	inputField;
		
		public override List<string> UserAnswers
		{
			get{
				return new List<string>{inputField.text};
			}
		}
	}
}
