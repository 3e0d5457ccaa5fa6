/*
 * Splits one entry of the reward list into its parts: the reward, its localized info, its
 * distribution and distribution info, its code, an optional survey and a local price. Each part is
 * parsed by its own model constructor, so any exception those constructors raise aborts the whole
 * item and, through CreateRewardList, the whole list.
 */
using System;
using LitJson;

namespace Fentaza.Framework
{
    public class TTRewardItemModel 
    {
        public TTRewardItemModel(JsonData responseData)
        {
            Reward = new TTRewardModel(responseData["reward"]);
            RewardInfo = new TTRewardInfoModel(responseData["rewardInfo"]);
            RewardDistribution = new TTRewardDistributionModel(responseData["rewardDistribution"]);
            RewardDistributionInfo = new TTRewardDistributionInfoModel(responseData["rewardDistributionInfo"]);
            RewardCode = new TTRewardCodeModel(responseData["rewardCode"]);
			// survey is the only optional part, and Survey is null when the key is missing, so
			// readers must check it before use.
			Survey = (responseData.Keys.Contains("survey")) ? new TTSurveyModel(responseData["survey"]) : null;
			LocalPrice = (int) responseData["localPrice"];
        }

        public TTRewardModel Reward { get; private set; }

        public TTRewardInfoModel RewardInfo { get; private set; }

        public TTRewardDistributionModel RewardDistribution { get; private set; }

        public TTRewardDistributionInfoModel RewardDistributionInfo { get; private set; }

        public TTRewardCodeModel RewardCode { get; private set; }

        public TTSurveyModel Survey { get; private set; }

		public int LocalPrice {get; set;}


		public override string ToString ()
		{
			return string.Format("[TTRewardItemModel: Reward={0},\nRewardInfo={1},\nRewardDistribution={2},\nRewardDistributionInfo={3},\nRewardCode={4},\nSurvey={5},\nLocalPrice={6}]", Reward, RewardInfo, RewardDistribution, RewardDistributionInfo, RewardCode, Survey, LocalPrice);
		}

    }
}
