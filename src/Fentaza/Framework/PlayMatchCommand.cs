using System;
using UnityEngine;

namespace Fentaza.Framework
{
	/// <summary>
	/// Starts the gameplay for a challenge, either in the current scene or in a mapped scene.
	/// </summary>
	public class PlayMatchCommand : strange.extensions.command.impl.Command
	{
		[Inject]
		public IFentazaSDKConfig fentazaSDKconfig { get; set; }

		[Inject]
		public ITTMatchmakingRepositoryModel matchmakingRepo { get; set; }
		
		[Inject]
		public ShowAlertSignal showAlert { get; set; }

		[Inject]
		public HideFentazaViewSignal hideFentaza { get; set; }

		[Inject]
		public string leaderboardID { get; set; }
		
		[Inject]
		public TTMatchModel match { get; set; }

        public override void Execute()
        {
			// Start Matchmaking
			fentazaSDKconfig.StartMatchmaking();			

			string sceneName = String.Empty;

			// Check if leaderboard is mapped
			if	(FentazaLeaderboardSettings.TryGetMatchmakingScene(leaderboardID, out sceneName))
			{
				// Store the currently active match for later use
				matchmakingRepo.currentActiveMatch = match;

				if	(string.IsNullOrEmpty(sceneName))
				{
					// Gameplay is current scene since no scene name is register to use
					hideFentaza.Dispatch();
				}
				else
				{
					// Depending of your new scene, this should
					// load to your matchmaking scene
					Application.LoadLevel(sceneName);
				}
			}
			else
			{
				// Leaderboard not register to matchmaking. Please check FentazaLeaderboardSettings
				string errMessage = "Leaderboard not registered!";
				
				// Matchmaking was already started above, so it is ended once the alert is
				// dismissed.
				showAlert.Dispatch(errMessage, delegate {
					fentazaSDKconfig.EndMatchmaking();
				});
			}
        }
	}
}
