/*
 * Guards achievement redemption behind a login check in a Strange command sequence. When the SDK
 * config reports no login, it shows a localized toast and fails the command, which stops the rest
 * of the sequence. The toast's callback later dispatches GotoRewardThenTriggerAchievementSignal
 * with the same achievement id and the reward view. When the user is logged in, Execute does
 * nothing and the command completes normally.
 */
using System.Collections.Generic;
using strange.extensions.command.impl;
using UnityEngine;

namespace Fentaza.Framework
{
	public class CheckAchievementLoginConditionCommand : Command
	{
		public CheckAchievementLoginConditionCommand ()
		{
		}

		[Inject]
		public IFentazaSDKConfig fentazaSDKconfig {get;set;}
		[Inject]
		public string achievementId {get;set;}

		[Inject]
		public ShowToastSignal showToastSignal {get;set;}

		[Inject]
		public GotoRewardThenTriggerAchievementSignal gotoRewardThenTriggerAchievementSignal { get; set; }

		[Inject]
		public ITTLocalization localization { get; set; }

		public override void Execute ()
		{

			if (Debug.isDebugBuild)
				Debug.Log ("[Achievement] Checking Login Status...");

			if (fentazaSDKconfig.isLoggedin == false) {

				if (Debug.isDebugBuild)
					Debug.Log ("[Achievement] User not login, show login toast");
				
				List<string> toastMessages = new List<string> (){ localization.GetString (TTLocalizationKey.PLEASE_LOGIN_TO_REDEEM)  };
				showToastSignal.Dispatch (toastMessages, delegate() {
					gotoRewardThenTriggerAchievementSignal.Dispatch (achievementId, TTViewType.REWARD);
				});
				// Fail runs right after the toast is dispatched. Any continuation therefore
				// happens only through the toast callback, not through the remaining commands.
				Fail();

			}


		}
		

	}
}
