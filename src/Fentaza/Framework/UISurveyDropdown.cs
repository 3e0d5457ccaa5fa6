/*
 * Dropdown survey question: SetModel shows the question, then loads the options into the dropdown,
 * whose single chosen entry is UserAnswers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public class UISurveyDropdown : UISurvey {

		public UIAnswerDropdown answerDropdown;
		
		public override List<string> UserAnswers
		{
			get{
				return answerDropdown.UserAnswers;
			}
		}

		public override void SetModel (TTSurveyQuestionModel model)
		{
			base.SetModel (model);

			answerDropdown.LoadAnswers(model.Options);
		}
	}

}
