/*
 * Reads a reward's core fields from JSON. The keys _id, category, limitPerPlayer, validUntil and
 * validFrom are required. company, status, startDate and endDate default to empty strings,
 * isGloballyFeatured to false, price to 0 and countries to an empty list. Dates stay as the
 * server's strings and are never parsed.
 */
using System;
using System.Collections.Generic;
using Core.Utilities;
using LitJson;

namespace Fentaza.Framework
{
    public class TTRewardModel
    {
        public TTRewardModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
			CompanyObjectId = responseData.Keys.Contains("company") ? (string)responseData["company"] : string.Empty;
			Status = responseData.Keys.Contains("status") ? (string)responseData["status"] : string.Empty;
            IsGloballyFeatured = responseData.Keys.Contains("isGloballyFeatured") ? (bool)responseData["isGloballyFeatured"] : false;
            // The parse ignores case and throws ArgumentException for a name that TTRewardCategory
            // lacks. This is the same enum that the list command sends as its category filter.
            Category = (TTRewardCategory) Enum.Parse(typeof(TTRewardCategory), (string)responseData["category"], true);

			Countries = new List<string>();
			if (responseData.Keys.Contains ("countries")) {
				// The countries array is read by index, so an empty array, like a missing key,
				// leaves Countries empty.
				for (int i = 0; i < responseData ["countries"].Count; i++) {
					Countries.Add ((string)responseData ["countries"] [i]);
				}
			}
			LimitPerPlayer = (int)responseData["limitPerPlayer"];
			// A missing price reads as 0, which cannot be told apart here from an explicit 0.
			Price = responseData.Keys.Contains("price") ? (int)responseData["price"] : 0;
            StartDate = responseData.Keys.Contains("startDate") ? (string)responseData["startDate"] : string.Empty;
            ValidUntil = (string)responseData["validUntil"];
            ValidFrom = (string)responseData["validFrom"];
            EndDate = responseData.Keys.Contains("endDate") ? (string)responseData["endDate"] : string.Empty;
        }

        public string ObjectId { get; private set; }

		public string CompanyObjectId { get; private set; }

		public string Status { get; private set; }

        public bool IsGloballyFeatured { get; private set; }

        public TTRewardCategory Category { get; private set; }

		public List<string> Countries { get; private set; }

        public int LimitPerPlayer { get; private set; }

        public int Price { get; private set; }

        public string StartDate { get; private set; }

		public string ValidUntil { get; private set; }

        public string ValidFrom { get; private set; }

        public string EndDate { get; private set; }
    }
}
