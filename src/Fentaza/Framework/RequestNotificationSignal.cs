using strange.extensions.signal.impl;
using LitJson;
using System;
using System.Collections.Generic;

namespace Fentaza.Framework
{
	/// <summary>
	/// RequestNotificationSignal
	///
	/// Description: Signal to Request Notification Items to API
	/// </summary>
	public class RequestNotificationSignal : Signal<LeaderboardRequestModel, Action<List<TTRewardTransactionModel>>, Action<List<TTItemRequestModel>>>
	{
	}
}
