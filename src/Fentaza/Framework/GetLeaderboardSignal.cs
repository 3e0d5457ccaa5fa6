/*
 * Signal types for asking for global or social leaderboard rows and delivering the built UI item
 * list.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;
namespace Fentaza.Framework{
	public class GetGlobalLeaderboardSignal : Signal<LeaderboardRequestModel>{}

	public class GetSocialLeaderboardSignal : Signal<LeaderboardRequestModel>{}

	public class GetLeaderboardSuccessSignal : Signal<List<UILeaderboardItemModel>>{}
}
