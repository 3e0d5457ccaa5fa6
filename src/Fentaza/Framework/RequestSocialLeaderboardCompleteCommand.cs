/*
 * Builds the social leaderboard's UI rows from stored scores, pairing them with matches, and
 * dispatches them. It only reads the repository, so scores and matches must already be loaded.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;
namespace Fentaza.Framework{
	public class RequestSocialLeaderboardCompleteCommand : Command{

		#region Inject
		[Inject]
		public ITTLeaderboardRepositoryModel leaderboardRepo{ get; set; }

		[Inject]
		public GetLeaderboardSuccessSignal leaderboardRequestSuccessSignal{ get; set; }
		#endregion
		private List<UILeaderboardItemModel> leaderboardItems;

		public override void Execute(){
			if(Debug.isDebugBuild){
				Debug.Log("[Leaderboard] Request Social Complete");
			}

			// Rows may carry a match, and the repository creates new matches for unmatched players
			// when matchmaking is enabled.
			leaderboardItems = leaderboardRepo.GenerateMatchmakingLeaderboardItems();
			leaderboardRequestSuccessSignal.Dispatch(leaderboardItems);

		}
	}
}
