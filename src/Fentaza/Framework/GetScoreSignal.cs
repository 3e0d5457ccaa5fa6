/*
 * Signal types for asking for global or social scores and reporting the parsed score list or a
 * failure.
 */
using strange.extensions.signal.impl;
using System.Collections.Generic;
namespace Fentaza.Framework{
	public class GetGlobalScoresSignal : Signal<LeaderboardRequestModel>{}

	public class GetSocialScoresSignal : Signal<LeaderboardRequestModel>{}

	public class GetScoreSuccessSignal : Signal<List<TTScoreModel>>{}

	public class GetScoreFailSignal : Signal{}
}
