/*
 * Passes the repository's current score list to an injected callback; nothing is passed when the
 * callback is null.
 */
using strange.extensions.command.impl;
using UnityEngine;
using System;
using System.Collections.Generic;
namespace Fentaza.Framework{
	public class RequestScoreCompleteCommand : Command{

		[Inject]
		public ITTLeaderboardRepositoryModel leaderboardRepo{ get; set; }
		[Inject]
		public Action<List<TTScoreModel>> callback{ get; set; }

		public override void Execute(){
			if(callback != null){
				callback(leaderboardRepo.Scores);
			}
		}
	}
}
