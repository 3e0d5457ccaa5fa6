/*
 * Builds the result of an achievement trigger from a JSON object, handing nested objects to the
 * app, player, achievement and action-list models' own constructors. "_id" and "status" are
 * required, while each nested part is optional.
 */
using LitJson;
using System;
using UnityEngine;

namespace Fentaza.Framework {
    public class TTAchievementTransactionModel {
        public TTAchievementTransactionModel(JsonData responseData) {
            ObjectId = (string)responseData["_id"];
            Status = (TTAchievementTransactionStatus)Enum.Parse(typeof(TTAchievementTransactionStatus), (string)responseData["status"], true);
            // An absent nested key leaves its property null, so readers must check App, Player,
            // Achievement and AchievementActions before use.
            App = responseData.Keys.Contains("app") ? new TTAppModel(responseData["app"]) : null;
            Player = responseData.Keys.Contains("player") ? new TTPlayerModel(responseData["player"]) : null;
            Achievement = responseData.Keys.Contains("achievement") ? new TTAchievementModel(responseData["achievement"]) : null;
            AchievementActions = responseData.Keys.Contains("achievementActions") ? new TTAchievementActionsModel(responseData["achievementActions"]) : null;
        }

        #region Properties
        public string ObjectId { get; private set; }
        public TTAchievementTransactionStatus Status { get; private set; }
        public TTAppModel App { get; private set; }
        public TTPlayerModel Player { get; private set; }
        public TTAchievementModel Achievement { get; private set; }
        public TTAchievementActionsModel AchievementActions { get; private set; }
        #endregion
    }
}
