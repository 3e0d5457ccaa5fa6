/*
 * Reads how a reward is distributed from JSON. The keys _id, type and requireCallback are
 * required, while status, claimTimer and physicalAddressType fall back to an empty string, 0 and
 * 0.
 */
using System;
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTRewardDistributionModel
    {
        public TTRewardDistributionModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
            // The parse ignores case, so a value that matches a member name in any letter case is
            // accepted; a name outside TTRewardType throws ArgumentException.
            Type = (TTRewardType)Enum.Parse(typeof(TTRewardType), (string)responseData["type"], true);
            RequireCallback = (bool)responseData["requireCallback"];
			Status = responseData.Keys.Contains ("status") ? (string)responseData ["status"] : string.Empty;
			ClaimTimer = responseData.Keys.Contains ("claimTimer") ? (int)responseData ["claimTimer"] : 0;
			// physicalAddressType arrives as a string holding a number: "2" becomes 2 before the
			// enum cast, and a missing key gives 0.
			AddressType = (TTPhysicalAddressType)(responseData.Keys.Contains ("physicalAddressType") ? Convert.ToInt32((string)responseData ["physicalAddressType"]) : 0);
        }

        public string ObjectId { get; private set; }

        public TTRewardType Type { get; private set; }

        public bool RequireCallback { get; private set; }

		public string Status { get; private set; }

		public int ClaimTimer { get; private set; }

		public TTPhysicalAddressType AddressType { get; private set; }

    }
}
