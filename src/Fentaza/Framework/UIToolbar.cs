/*
 * Runs a row of toolbar buttons as a single-choice group. Awake gathers every UIToolbarButton
 * child, inactive ones included, in hierarchy order, and that order sets each button's index.
 * Start selects defaultIndex. Each later click deselects all buttons, selects the clicked one and
 * raises the index event and then the name event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Fentaza.Framework
{
	public class UIToolbar : MonoBehaviour
	{
		private  List<UIToolbarButton>	toolbarButtons;

		private HorizontalLayoutGroup layoutGroup;

		public 	int defaultIndex;

		public	event ToolbarButtonIndexEventHandler OnToolbarButtonSelectedIndex;
		public	event ToolbarButtonNameEventHandler OnToolbarButtonSelectedName;
		public delegate void ToolbarButtonIndexEventHandler (int toolbarButtonIndex);
		public delegate void ToolbarButtonNameEventHandler (string toolbarButtonName);

		void Awake()
		{
			toolbarButtons = GetComponentsInChildren<UIToolbarButton>(true).ToList<UIToolbarButton>();
			layoutGroup = GetComponent<HorizontalLayoutGroup>();
		}

		void OnEnable ()
		{
			for (int i=0; i < toolbarButtons.Count; i++)
				toolbarButtons[i].OnButtonSelected += OnToolbarButtonSelected;
		}

		void OnDisable ()
		{
			for (int i=0; i < toolbarButtons.Count; i++)
				toolbarButtons[i].OnButtonSelected -= OnToolbarButtonSelected;
		}

		void Start()
		{
			// Fix for UI not initial calculation of child width, if not LayoutGroup (eg HorizontalLayout) would break
			FixRelayoutBug();

			DeselectAllButtons();
			// defaultIndex must be within the button count; this start-up selection raises no
			// events.
			toolbarButtons[defaultIndex].isSelected = true;
		}

		private void OnToolbarButtonSelected (UIToolbarButton button)
		{
			DeselectAllButtons();
			button.isSelected = true;
			SendToolbarSelectedEvent(button);
		}

		private void DeselectAllButtons()
		{
			for (int i=0; i < toolbarButtons.Count; i++)
				toolbarButtons[i].isSelected =false;
		}

		private void SendToolbarSelectedEvent(UIToolbarButton button)
		{
			// The sender is always one of the gathered buttons, since only those are subscribed,
			// so the index is not -1.
			int buttonIndex = toolbarButtons.FindIndex(delegate(UIToolbarButton element) { return element.Equals(button); });
			SendToolbarSelectedEvent (buttonIndex);
		}

		private void SendToolbarSelectedEvent(int index)
		{
			if (OnToolbarButtonSelectedIndex != null)
				OnToolbarButtonSelectedIndex(index);

			if (OnToolbarButtonSelectedName != null)
				OnToolbarButtonSelectedName(toolbarButtons[index].ButtonName);
		}

		private void FixRelayoutBug()
		{
			// Disabling and then enabling the layout group makes it mark its layout for rebuild.
			layoutGroup.enabled = false;
			layoutGroup.enabled = true;
		}
	}
}
