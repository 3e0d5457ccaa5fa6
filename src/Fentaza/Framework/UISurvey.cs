/*
 * Base for a survey question view: SetModel stores the model and shows its question text, and each
 * subclass supplies UserAnswers from its own control.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public abstract class UISurvey : MonoBehaviour {

		public Text questionLabel;

		protected TTSurveyQuestionModel _model;

		public TTSurveyQuestionModel Model
		{
			get{
				return _model;
			}
		}

		public abstract List<string> UserAnswers
		{
			get;
		}

		public virtual void SetModel(TTSurveyQuestionModel model)
		{
			_model = model;
			questionLabel.text = model.Question;
		}
	}
}
