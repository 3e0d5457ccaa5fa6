using System.Collections.Generic;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	/// <summary>
	/// The notification inbox screen: a header with a back button over the notification list. It
	/// re-raises their events as signals for the mediator.
	/// </summary>
	public class TTNotificationView : View
	{
		public UINavigationHeader navigationHeader;
		public UINotificationScrollView scrollView;

		public Signal OnCloseClick = new Signal();
		public Signal<TTNotificationItemModel, SubButtonAction> OnSubButtonActionClick = new Signal<TTNotificationItemModel, SubButtonAction>();

		void OnEnable()
		{
			navigationHeader.OnBackButtonClick += OnBackButton;
			scrollView.OnSubbuttonActionClick += OnSubButtonAction;
		}

		void OnDisable()
		{
			navigationHeader.OnBackButtonClick -= OnBackButton;
			scrollView.OnSubbuttonActionClick -= OnSubButtonAction;
		}

		void OnBackButton()
		{
			OnCloseClick.Dispatch();
		}

		void OnSubButtonAction(TTNotificationItemModel itemModel, SubButtonAction action)
		{
			OnSubButtonActionClick.Dispatch(itemModel, action);
		}

		public void Refresh(List<TTNotificationItemModel> itemModels)
		{
			scrollView.RefreshScrollViewContent(itemModels);
		}
	}
}
