/*
 * Shows pooled checkbox options for one question and keeps UserAnswers in step with their ticks.
 * LoadAnswers recycles any previous options, spawns one per answer under this transform and
 * subscribes to each. Every toggle change then rebuilds UserAnswers from the options' isSelected
 * flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Fentaza.Framework
{
	public class UIAnswerCheckbox : MonoBehaviour {

		public UIAnswerOptionCheckbox	answerOptionPrefab;

		private RectTransform			myRectTransform;

		private List<UIAnswerOptionCheckbox> _answerOptions = new List<UIAnswerOptionCheckbox>();

		private List<string> _userAnswers = new List<string>();

		public List<string> UserAnswers
		{
			get{
				return _userAnswers;
			}
		}

		void Awake()
		{
			answerOptionPrefab.CreatePool<UIAnswerOptionCheckbox>();

			myRectTransform = GetComponent<RectTransform>();
			// The prefab itself stays hidden; only spawned copies appear as options.
			answerOptionPrefab.gameObject.SetActive(false);
		}

		public void LoadAnswers(List<string> answers)
		{
			if(_answerOptions.Count > 0)
			{
				RecycleAll();
			}
			// A new question starts unanswered: a reused option keeps its tick, and the last
			// question's answers would stand until a toggle changes.
			_userAnswers = new List<string>();

			for(int i = 0 ; i < answers.Count; i++)
			{
				UIAnswerOptionCheckbox option = answerOptionPrefab.Spawn<UIAnswerOptionCheckbox>();
				// Activating first lets the option's OnEnable attach its toggle listener, so the
				// isOn reset below also clears its isSelected flag.
				option.gameObject.SetActive(true);
				option.transform.SetParent(myRectTransform);
				option.SetLabel(answers[i]);
				option.toggle.isOn = false;
				// SetParent keeps world scale by default, which can alter the local scale, so it
				// is reset to one.
				option.transform.localScale = Vector3.one;
				option.onValueChangedEvent += OnAnswerOptionsValueChanged;

				_answerOptions.Add(option);
			}
		}

		public void RecycleAll()
		{
			for(int i = 0; i < _answerOptions.Count; i++)
			{
				_answerOptions[i].onValueChangedEvent -= OnAnswerOptionsValueChanged;
				_answerOptions[i].Recycle<UIAnswerOptionCheckbox>();
			}
			_answerOptions.Clear();
		}

		private void OnAnswerOptionsValueChanged()
		{
			_userAnswers = CheckSelectedAnswers();
		}
		private List<string> CheckSelectedAnswers()
		{
			// Keeps option order: with "A", "B", "C" and only B and C ticked the result is ["B",
			// "C"], and with none ticked it is empty.
			var selectedAnswer = from ans in _answerOptions
				where ans.isSelected
					select ans.AnswerText;

			return selectedAnswer.ToList<string>();
		}

	}
}
