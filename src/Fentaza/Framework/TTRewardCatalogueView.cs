/*
 * Catalogue screen view that, while enabled, forwards retry clicks and toolbar name selections to
 * signals and passes item lists to its content card.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	public class TTRewardCatalogueView : View
	{
		public UIToolbar toolbar;
		public UICatalogueContentCard content;

		public Signal<string> OnToolbarSelected = new Signal<string>();
		public Signal OnRetryClick = new Signal();

		public GameObject loading;

		public Button retryButton;

		void OnEnable()
		{
			retryButton.onClick.AddListener(OnRetry);
			toolbar.OnToolbarButtonSelectedName += OnToolbarCategorySelected;
		}

		void OnDisable()
		{
			retryButton.onClick.RemoveListener(OnRetry);
			toolbar.OnToolbarButtonSelectedName -= OnToolbarCategorySelected;
		}


		public void RenderContent(List<TTRewardItemModel> rewardList)
		{
			content.RenderContent(rewardList);
		}

		private void OnToolbarCategorySelected(string toolbarButtonName)
		{
			OnToolbarSelected.Dispatch(toolbarButtonName);
		}

		void OnRetry()
		{
			OnRetryClick.Dispatch();
		}

		/// <summary>
		/// Write-only; any assignment, true or false, also clears the card's items before new
		/// content is rendered.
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
