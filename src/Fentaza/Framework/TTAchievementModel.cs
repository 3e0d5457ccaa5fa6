/*
 * Builds an achievement from a JSON object whose "_id", "status", "description" and "name" keys
 * are all read unconditionally, so each must be present; status matches enum member names in any
 * letter case.
 */
using LitJson;
using System;
using UnityEngine;

namespace Fentaza.Framework {
	public class TTAchievementModel {
		public TTAchievementModel(JsonData responseData){
			ObjectId = (string)responseData["_id"];
			Status = (TTAchievementStatus) Enum.Parse (typeof(TTAchievementStatus), (string)responseData["status"], true);
            Description = (string)responseData["description"];
            Name = (string)responseData["name"]; 

        }

        #region Properties
        public string ObjectId { get; private set; }
        public TTAchievementStatus Status { get; private set; }
        public string Description { get; private set; }
        public string Name { get; private set; }
        #endregion
	}
}
