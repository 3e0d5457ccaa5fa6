using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	/// <summary>
	/// TTStartMatchView. View for StartMatchModal
	/// Description: This view define several event through "signal", so the mediator can handle it later
	/// </summary>
	public class TTStartMatchView : TTMatchModalView
	{
		
		public Button startButton;
		public Button cancelButton;

		public Signal onStartClick = new Signal ();
		public Signal onCancelClick = new Signal ();

		/// <summary>
		/// Called from OnEnable and OnDisable in the base view, so button listeners exist only
		/// while the object is active.
		/// </summary>
		protected override void AddButtonListener ()
		{
			startButton.onClick.AddListener(OnStartClick);
			cancelButton.onClick.AddListener(OnCancelClick);
		}

		protected override void RemoveButtonListener()
		{
			startButton.onClick.RemoveListener(OnStartClick);
			cancelButton.onClick.RemoveListener(OnCancelClick);
		}

		private void OnStartClick()
		{
			this.onStartClick.Dispatch();
		}

		private void OnCancelClick()
		{
			this.onCancelClick.Dispatch();
		}
	}

}
