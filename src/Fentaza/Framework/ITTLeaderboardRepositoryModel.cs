/*
 * Declares leaderboard state: a settable id, a name and a matchmaking flag, a setter taking a
 * leaderboard model, match and score lists grown by Add calls, and two builders of UI row models.
 */
using System.Collections.Generic;

namespace Fentaza.Framework
{
	public interface ITTLeaderboardRepositoryModel
	{
		string LeaderboardId { get; set; }
		string LeaderboardName { get; }
		bool IsMatchmakingEnable { get; }
		List<TTMatchModel> Matches { get; }
		List<TTScoreModel> Scores { get; }
		void SetLeaderboardInformation(TTLeaderboardModel leaderboard);
		void AddScores(List<TTScoreModel> scores);
		void AddMatches(List<TTMatchModel> matches);
		List<UILeaderboardItemModel> GenerateScoreLeaderboardItems();
		List<UILeaderboardItemModel> GenerateMatchmakingLeaderboardItems();
	}
}
