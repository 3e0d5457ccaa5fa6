/*
 * Signals for a match list request: the request takes a LeaderboardRequestModel, success carries
 * the fetched matches, and failure carries nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.signal.impl;
using strange.extensions.pool.api;

namespace Fentaza.Framework
{
	public class RequestMatchNotificationSignal : Signal<LeaderboardRequestModel> {
	}

	public class RequestMatchNotifSuccessSignal : Signal<List<TTMatchModel>> {
	}

	public class RequestMatchNotifFailSignal : Signal {
	}
}
