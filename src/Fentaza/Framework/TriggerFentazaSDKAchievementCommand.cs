/*
 * Command that asks FentazaSDK to trigger an achievement by the injected id and shows a toast when
 * the SDK reports success.
 */
using strange.extensions.command.impl;
using UnityEngine;

namespace Fentaza.Framework {
    public class TriggerFentazaSDKAchievementCommand : Command {

        #region IOC
        [Inject]
        public string achievementId { get; set; }
        #endregion

        public override void Execute() {
            // Retain keeps the command alive until the SDK callback arrives; OnTriggerComplete
            // releases it on success and failure alike.
            Retain();
            FentazaSDK.Achievement.TriggerAchievement(achievementId, new FentazaSDKDelegate.delegateAchievementTriggerComplete(OnTriggerComplete));
        }

        private void OnTriggerComplete(bool isSuccess) {
            if (isSuccess) {
                FentazaSDK.Achievement.ShowToast(null);
            }
            Release();
        }


    }
}
