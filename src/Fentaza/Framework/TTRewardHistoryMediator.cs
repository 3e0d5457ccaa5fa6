/*
 * Fetches the player's reward transactions and drives the history view's loading, content and
 * retry states. Requests start on first registration, on later enables and on retry clicks.
 * isRequesting drops any call made while a request is pending, so a retry during a fetch does
 * nothing. A null list from the callback counts as failure and shows the retry button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class TTRewardHistoryMediator : Mediator
	{
		[Inject]
		public TTRewardHistoryView view { get; set; }
		[Inject]
		public GetRewardTransactionListSignal s_getRewardTransactionList { get; set; }

		private bool isBindingDone = false;
		private bool isRequesting = false;
		public override void OnRegister()
		{
			view.OnRetryClick.AddListener(OnRetry);
			
			if(!isBindingDone)
			{
				GetRewardTransactionList();
				isBindingDone = true;
			}
		}

		public override void OnRemove()
		{
			view.OnRetryClick.RemoveListener(OnRetry);
		}

		private void OnEnable()
		{
			if(isBindingDone)
				GetRewardTransactionList();
		}

		private void OnRetry()
		{
			Debug.Log("retry");
			GetRewardTransactionList();
		}

		#region Methods
		private void GetRewardTransactionList()
		{
			if(isRequesting) return;
			
			view.IsLoading = true;
			view.IsFailRequest = false;
			isRequesting = true;

			s_getRewardTransactionList.Dispatch(delegate(List<TTRewardTransactionModel> rewardTransactionList) {
				if(rewardTransactionList != null)
					Debug.Log(rewardTransactionList.Count);
				RenderContent(rewardTransactionList);
			});
		}

		void RenderContent(List<TTRewardTransactionModel> rewardTransactionList)
		{
			view.IsLoading = false;
			// Cleared before rendering so the next enable or retry can fetch again.
			isRequesting = false;

			if(rewardTransactionList != null)
			{
				view.IsFailRequest = false;
				view.RenderContent(rewardTransactionList);
			}
			else
			{
				view.IsFailRequest = true;
			}
		}
		#endregion
	}
}
