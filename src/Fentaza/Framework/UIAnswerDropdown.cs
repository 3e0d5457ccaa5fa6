/*
 * Shows one answer on a main button and, on demand, a list of pooled answer buttons together with
 * the blocker button. LoadAnswers builds the hidden list and preselects the first answer. Clicking
 * the main button opens the list, and picking an entry or clicking the blocker closes it.
 * UserAnswers holds a single entry, mirrored on the main button label.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class UIAnswerDropdown : MonoBehaviour {

		public Button blockerButton;
		public UIButtonDropdown mainButton;
		public UIButtonDropdown subButtonPrefab;

		private RectTransform myRectTransform;
		private bool isShown;

		private List<UIButtonDropdown> subButtons = new List<UIButtonDropdown>();

		private List<string> _userAnswers = new List<string>();

		void Awake()
		{
			subButtonPrefab.CreatePool<UIButtonDropdown>();
			myRectTransform = GetComponent<RectTransform>();
			subButtonPrefab.gameObject.SetActive(false);
		}
		void OnEnable()
		{
			// Re-enabling starts closed; listeners are added here and removed in OnDisable, so
			// repeated enables do not stack handlers.
			this.isShown = false;
			blockerButton.onClick.AddListener(OnBlockerButtonClick);
			mainButton.onButtonClickEvent += OnMainButtonClick;
		}
		void OnDisable()
		{
			blockerButton.onClick.RemoveListener(OnBlockerButtonClick);
			mainButton.onButtonClickEvent -= OnMainButtonClick;
		}
			

		public void LoadAnswers(List<string> answers)
		{
			if(subButtons.Count > 0)
			{
				RecycleAll();
			}

			// answers needs at least one entry: answers[0] on an empty list throws before any
			// button is spawned.
			this.UserAnswers = new List<string>{answers[0]};
			for(int i = 0 ; i < answers.Count; i++)
			{
				UIButtonDropdown dropDownAnswerbtn = subButtonPrefab.Spawn<UIButtonDropdown>();
				dropDownAnswerbtn.gameObject.SetActive(true);
				dropDownAnswerbtn.transform.SetParent(myRectTransform);
				dropDownAnswerbtn.Text = answers[i];
				// Entries stay hidden until ShowSubButons.
				dropDownAnswerbtn.gameObject.SetActive(false);
				dropDownAnswerbtn.transform.localScale = Vector3.one;
				dropDownAnswerbtn.onButtonClickEvent += OnSubButtonClick;

				subButtons.Add(dropDownAnswerbtn);
			}
		}
		public void RecycleAll()
		{
			for(int i = 0; i < subButtons.Count; i++)
			{
				subButtons[i].Recycle<UIButtonDropdown>();
				subButtons[i].onButtonClickEvent -= OnSubButtonClick;
			}
			subButtons.Clear();
		}

		public List<string> UserAnswers
		{
			get{
				return _userAnswers;
			}
			set{
				_userAnswers = value;
				// Only the first element is shown, so assigning an empty list would throw here.
				mainButton.Text = _userAnswers[0];
			}
		}
			
		private void OnBlockerButtonClick()
		{
			if(isShown)
			{
				HideSubButtons();
			}
		}

		public void OnMainButtonClick(string ansValue)
		{
			if(isShown)
			{
				// While open, the main button reports its own label, so clicking it keeps the
				// current answer and closes the list.
				OnSubButtonClick(ansValue);
			}
			else
			{
				ShowSubButons();
			}
		}

		public void OnSubButtonClick(string ansValue)
		{
			this.UserAnswers = new List<string>{ansValue};

			HideSubButtons();
		}

		public void ShowSubButons()
		{
			for(int i = 0; i < subButtons.Count; i++)
			{
				subButtons[i].gameObject.SetActive(true);
			}
			blockerButton.gameObject.SetActive(true);

			this.isShown = true;
		}
		public void HideSubButtons()
		{
			for(int i = 0; i < subButtons.Count; i++)
			{	
				subButtons[i].gameObject.SetActive(false);
			}
			blockerButton.gameObject.SetActive(false);

			this.isShown = false;
		}
	}
}
