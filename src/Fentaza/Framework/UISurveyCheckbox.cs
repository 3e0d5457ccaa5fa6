/*
 * Checkbox survey question: SetModel shows the question, then loads the model's options as
 * checkboxes whose ticked labels become UserAnswers.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public class UISurveyCheckbox : UISurvey {

		public UIAnswerCheckbox answerCheckbox;

		public override List<string> UserAnswers
		{
			get{
				return answerCheckbox.UserAnswers;
			}
		}

		public override void SetModel (TTSurveyQuestionModel model)
		{
			base.SetModel (model);

			answerCheckbox.LoadAnswers(model.Options);
		}
	}

}
