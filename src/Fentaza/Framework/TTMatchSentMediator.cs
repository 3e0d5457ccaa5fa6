/*
 * Closes the match-sent modal when its OK button fires by hiding the modal; it adds no Escape
 * handling and no leaderboard refresh.
 */
using strange.extensions.mediation.impl;
using Fentaza.Framework;

namespace Fentaza.Framework
{
	public class TTMatchSentMediator : Mediator
	{
		[Inject]
		public TTMatchSentView view { get; set; }

		[Inject]
		public HideModalSignal hideModal { get; set; }

		public override void OnRegister ()
		{
			view.onOKClick.AddListener (OnOK);
		}
		
		public override void OnRemove ()
		{
			view.onOKClick.RemoveListener (OnOK);
		}
		
		private void OnOK()
		{
			UnityEngine.Debug.Log ("OK");
			hideModal.Dispatch();
		}
	}
}
