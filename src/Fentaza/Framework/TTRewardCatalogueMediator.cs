/*
 * Loads the reward catalogue for the selected category and shows loading, content or a retry
 * button. A fetch happens on first registration, on later enables, on retry and on toolbar
 * selection. Every fetch goes through GetRewardList, and isRequesting allows only one request at a
 * time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.mediation.impl;

namespace Fentaza.Framework
{
	public class TTRewardCatalogueMediator : Mediator
	{
		[Inject]
		public TTRewardCatalogueView view { get; set; }
		[Inject]
		public GetRewardListSignal s_getRewardList { get; set; }

		private bool isBindingDone = false;
		private bool isRequesting = false;
		/// <summary>
		/// Category sent with the next request; it starts at Featured.
		/// </summary>
		private TTRewardCategory rewardCategory = TTRewardCategory.Featured;

		public override void OnRegister()
		{
			view.OnRetryClick.AddListener(OnRetry);
			view.OnToolbarSelected.AddListener(OnToolbarSelected);
			
			if(!isBindingDone)
			{
				Debug.Log("register");
				GetRewardList();
				isBindingDone = true;
			}
		}

		public override void OnRemove()
		{
			view.OnRetryClick.RemoveListener(OnRetry);
			view.OnToolbarSelected.RemoveListener(OnToolbarSelected);
		}

		private void OnEnable()
		{
			if(isBindingDone)
			{
				Debug.Log("enable");
				GetRewardList();
			}
		}

		private void OnRetry()
		{
			Debug.Log("retry");
			GetRewardList();
		}

		private void OnToolbarSelected(string toolbarItemName)
		{
			// A toolbar name such as "a b" becomes "ab" and is matched to the enum ignoring case;
			// a name that matches no member makes Enum.Parse throw.
			rewardCategory = (TTRewardCategory)Enum.Parse(typeof(TTRewardCategory),toolbarItemName.Replace(" ",string.Empty),true);
			if(isBindingDone)
			{
				Debug.Log("toolbar");
				GetRewardList();
			}
		}

		#region Methods
		private void GetRewardList()
		{
			// While a request is pending, later calls are ignored; a category changed meanwhile is
			// fetched once the pending request returns.
			if(isRequesting) return;
			
			view.IsLoading = true;
			view.IsFailRequest = false;
			isRequesting = true;

			// Keeps the category sent with this request so the callback can tell whether the
			// selection changed in the meantime.
			TTRewardCategory requestedCategory = rewardCategory;
			s_getRewardList.Dispatch(rewardCategory,delegate(List<TTRewardItemModel> rewardList) {
				RenderContent(rewardList);
				if(requestedCategory != rewardCategory) GetRewardList();
			});
		}

		void RenderContent(List<TTRewardItemModel> rewardList)
		{
			view.IsLoading = false;
			// Cleared before rendering so the follow-up fetch made in the callback is not ignored.
			isRequesting = false;

			if(rewardList != null)
			{
				Debug.Log(rewardList.Count);
				view.IsFailRequest = false;
				view.RenderContent(rewardList);
			}
			else
			{
				view.IsFailRequest = true;
			}
		}
		#endregion
	}
}
