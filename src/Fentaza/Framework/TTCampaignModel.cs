/*
 * Reads a campaign's ID, status and featured flag from JSON. All three keys are required, and
 * isFeatured must be a JSON boolean.
 */
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTCampaignModel
    {
        public TTCampaignModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
            Status = (string)responseData["status"];
            IsFeatured = (bool)responseData["isFeatured"];
        }

        public string ObjectId { get; private set; }

        public string Status { get; private set; }

        public bool IsFeatured { get; private set; }

    }
}
