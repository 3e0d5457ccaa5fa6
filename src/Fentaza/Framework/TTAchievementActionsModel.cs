/*
 * Turns a JSON array into a list of action models, one per element, kept in array order; an empty
 * array yields an empty list.
 */
using System.Collections.Generic;
using LitJson;

namespace Fentaza.Framework {
    public class TTAchievementActionsModel {
        #region New Properties
        private List<TTAchievementActionDetailModel> _actions = new List<TTAchievementActionDetailModel>();
        /// <summary>
        /// Returns the live list, so changes made by callers show up here.
        /// </summary>
        public List<TTAchievementActionDetailModel> Actions { get { return _actions; } }
        #endregion

        public TTAchievementActionsModel(JsonData responseData) {
            for (int i = 0; i < responseData.Count; i++) {
                TTAchievementActionDetailModel action = new TTAchievementActionDetailModel(responseData[i]);
                _actions.Add(action);
            }
        }
    }
}
