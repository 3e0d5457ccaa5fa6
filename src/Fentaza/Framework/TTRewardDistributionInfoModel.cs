/*
 * Reads per-language instructions for a reward distribution from JSON; _id, language and
 * instructions are all required string keys.
 */
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTRewardDistributionInfoModel
    {
        public TTRewardDistributionInfoModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
            Language = (string)responseData["language"];
            Instructions = (string)responseData["instructions"];
        }

        public string ObjectId { get; private set; }

        public string Language { get; private set; }

        public string Instructions { get; private set; }
    }
}
