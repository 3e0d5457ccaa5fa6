/*
 * Builds one achievement action from a JSON object, copying its fields into read-only properties.
 * Only "_id" is read unconditionally, so it must be present; other keys fall back to empty text,
 * zero or the enum default when absent.
 */
using System;
using LitJson;

namespace Fentaza.Framework {
    public class TTAchievementActionDetailModel {

        public TTAchievementActionDetailModel(JsonData responseData) {
            ObjectId = (string) responseData["_id"];
            Language = responseData.Keys.Contains("language") ? (string) responseData["language"] : String.Empty;
            Message = responseData.Keys.Contains("message") ? (string) responseData["message"] : String.Empty;
            Limit = responseData.Keys.Contains("limit") ? (int) responseData["limit"] : 0;
            LocalValue = responseData.Keys.Contains("localValue") ? (int)responseData["localValue"] : 0;
            // Status text is matched against enum member names ignoring case; text matching no
            // member makes Enum.Parse throw, and that exception escapes the constructor.
            Status = responseData.Keys.Contains("status") ? (TTAchievementActionStatus)Enum.Parse(typeof(TTAchievementActionStatus), (string)responseData["status"], true) : default(TTAchievementActionStatus);

        }

        #region Properties
        public string ObjectId { get; private set; }
        public string Language { get; private set; }
        public string Message { get; private set; }
        public int Limit { get; private set; }
        public int LocalValue { get; private set; }
        public TTAchievementActionStatus Status { get; private set; }
        public TTAchievementActionType Type { get; private set; }

        #endregion

    }
}
