/*
 * Builds the survey form for a reward item or a transaction. Each question gets a row taken from
 * the template that matches its type. Submit then collects every row's answers, in row order, into
 * one SurveyAnswers and raises onSubmitClickEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	/// <summary>
	/// The survey of a reward: one row per question (text, dropdown or checkbox, from the hidden
	/// row templates); Submit sends the answers in question order.
	/// </summary>
	public class UISurveyContentCard : MonoBehaviour
	{
		public UISurveyText textPrefab;
		public UISurveyDropdown dropdownPrefab;
		public UISurveyCheckbox checkboxPrefab;
		public Button submitButton;

		public event Action<SurveyAnswers> onSubmitClickEvent;

		private List<UISurvey> _rows = new List<UISurvey>();

		void OnEnable()
		{
			// Listeners are added on enable and removed on disable in matching pairs, so showing
			// the screen again does not submit twice per click.
			submitButton.onClick.AddListener(OnSubmitClick);
		}

		void OnDisable()
		{
			submitButton.onClick.RemoveListener(OnSubmitClick);
		}

		public void Render(TTRewardItemModel model)
		{
			Render(model.Survey);
		}

		public void Render(TTRewardTransactionModel model)
		{
			Render(model.Survey);
		}

		private void Render(TTSurveyModel survey)
		{
			Clear();
			// After Clear, a missing survey or survey detail leaves the form with no rows, and
			// Submit then sends an empty SurveyAnswers.
			if (survey == null || survey.SurveyDetail == null) return;

			List<TTSurveyQuestionModel> questions = survey.SurveyDetail.Questions;
			for (int i = 0; i < questions.Count; i++) {
				UISurvey row = Spawn(questions[i].QuestionType);
				// A question whose type matches none of the three templates gets no row, so the
				// submitted answers follow the rows, not the question list.
				if (row == null) continue;
				row.transform.SetParent(transform);
				row.transform.localScale = Vector3.one;
				row.SetModel(questions[i]);
				_rows.Add(row);
			}
			// Rows become later children of this transform as they are parented, so the submit
			// button is moved back to the end to stay below them.
			submitButton.transform.SetAsLastSibling();
		}

		private UISurvey Spawn(string questionType)
		{
			switch (questionType) {
			case TTSurveyQuestionType.Text: return textPrefab.Spawn();
			case TTSurveyQuestionType.Dropdown: return dropdownPrefab.Spawn();
			case TTSurveyQuestionType.Checkbox: return checkboxPrefab.Spawn();
			}
			return null;
		}

		private void Clear()
		{
			// The three templates themselves are hidden, so only the spawned rows appear in the
			// form.
			textPrefab.gameObject.SetActive(false);
			dropdownPrefab.gameObject.SetActive(false);
			checkboxPrefab.gameObject.SetActive(false);
			for (int i = 0; i < _rows.Count; i++) {
				_rows[i].Recycle();
			}
			_rows.Clear();
		}

		private void OnSubmitClick()
		{
			// The answers follow the order of _rows, which is the order of the questions that got
			// a row.
			SurveyAnswers answers = new SurveyAnswers();
			for (int i = 0; i < _rows.Count; i++) {
				answers.AddAnswer(_rows[i].UserAnswers);
			}
			if (onSubmitClickEvent != null) onSubmitClickEvent(answers);
		}
	}
}
