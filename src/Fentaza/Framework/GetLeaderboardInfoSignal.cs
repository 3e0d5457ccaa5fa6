/*
 * Signal types for asking for one leaderboard's details and reporting the parsed model or a
 * failure.
 */
using strange.extensions.signal.impl;

namespace Fentaza.Framework{
	public class GetLeaderboardInfoSignal : Signal<LeaderboardRequestModel>{}

	public class LeaderboardInfoRequestSuccessSignal : Signal<TTLeaderboardModel>{}

	public class LeaderboardInfoRequestFailSignal : Signal{}
}
