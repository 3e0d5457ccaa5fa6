/*
 * History screen view that relays retry clicks while enabled and passes transaction lists to its
 * content card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class TTRewardHistoryView : View
	{
		public UIHistoryContentCard content;

		public Signal OnRetryClick = new Signal();

		public GameObject loading;

		public Button retryButton;

		void OnEnable()
		{
			retryButton.onClick.AddListener(OnRetry);
		}

		void OnDisable()
		{
			retryButton.onClick.RemoveListener(OnRetry);
		}


		public void RenderContent(List<TTRewardTransactionModel> rewardTransactionList)
		{
			content.RenderContent(rewardTransactionList);
		}

		void OnRetry()
		{
			OnRetryClick.Dispatch();
		}

		/// <summary>
		/// Write-only; every assignment, with either value, also clears the card's items.
		/// </summary>
		public bool IsLoading
		{
			set
			{
				loading.SetActive(value);
				content.ClearItems();
			}
		}
		/// <summary>
		/// True shows the retry button and false hides it.
		/// </summary>
		public bool IsFailRequest
		{
			set
			{
				retryButton.gameObject.SetActive(value);
			}
		}
	}
}
