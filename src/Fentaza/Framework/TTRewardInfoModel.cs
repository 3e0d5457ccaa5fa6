/*
 * Reads a reward's localized text and photo links from JSON. Name, language and description are
 * required, terms default to an empty string, and photoURL becomes an empty list when absent, so
 * photoURL is never null after construction.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTRewardInfoModel
    {
        public TTRewardInfoModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
            Name = (string)responseData["name"];
            Language = (string)responseData["language"];
            Description = (string)responseData["description"];
			TermsAndConditions = responseData.Keys.Contains ("termsAndConditions") ? (string)responseData ["termsAndConditions"] : string.Empty;
			photoURL = new List<string> ();
			if (responseData.Keys.Contains ("photoURL")) {
				JsonData tempURLData = responseData ["photoURL"];
				// Each element is cast to string in array order, so the list keeps the server's
				// photo order.
				for(int i = 0; i < tempURLData.Count; i++){
					photoURL.Add((string)tempURLData[i]);
				}
			}
        }

        public string ObjectId { get; private set; }

        public string Name { get; private set; }

        public string Language { get; private set; }

        public string Description { get; private set; }

        public string TermsAndConditions { get; private set; }

		public List<string> photoURL {get; private set;}
    }
}
