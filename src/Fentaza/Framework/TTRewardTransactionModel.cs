/*
 * Reward transaction parsed in the constructor from a LitJson response object; every property is
 * read-only afterwards. Required keys are read without checking Keys. Optional keys (timer, code,
 * localPrice, linkURL, shippingAddress and survey) fall back to defaults when absent. SetSurvey
 * turns the survey entry into Survey when it has surveyDetail, or into SurveyRecord when it has
 * questions.
 */
using System;
using System.Linq;
using LitJson;

namespace Fentaza.Framework
{
	public class TTRewardTransactionModel
	{
		public TTRewardTransactionModel(JsonData responseData)
		{
			ObjectId = (string)responseData["_id"];
			Player = new TTPlayerModel(responseData["player"]);
			App = new TTAppModel(responseData["app"]);
			Campaign = new TTCampaignModel(responseData["campaign"]);
			// Status is parsed ignoring case; an unknown status string makes Enum.Parse throw.
			Status = (TTRewardStatus)Enum.Parse(typeof(TTRewardStatus),(string)responseData["status"],true);
			// An absent timer gives DateTime.MinValue; Convert.ToDateTime parses the string using
			// the current culture.
			Timer = responseData.Keys.Contains("timer")? Convert.ToDateTime((string)responseData["timer"]) : DateTime.MinValue;
			// LitJson's explicit int cast throws unless the JSON value is an int.
			PlayerCreditBefore = (int)responseData["playerCreditBefore"];
			PlayerCreditAfter = (int)responseData["playerCreditAfter"];
			Created = new TTRecordModel(responseData["created"]);
			Modified = new TTRecordModel(responseData["modified"]);
			Reward = new TTRewardModel(responseData["reward"]);
			RewardInfo = new TTRewardInfoModel(responseData["rewardInfo"]);
			RewardDistribution = new TTRewardDistributionModel(responseData["rewardDistribution"]);
			RewardDistributionInfo = new TTRewardDistributionInfoModel(responseData["rewardDistributionInfo"]);
			Code = responseData.Keys.Contains("code") ? (string)responseData["code"] : string.Empty;
			LocalPrice = responseData.Keys.Contains("localPrice") ? (int)responseData["localPrice"] : 0;
			Link = responseData.Keys.Contains("linkURL") ? (string)responseData["linkURL"] : string.Empty;

			// When the key is absent or its value compares equal to null, ShippingAddress stays
			// null, and the claim mediator then sends the player to the address screen if the
			// distribution needs an address.
			if(responseData.Keys.Contains("shippingAddress"))
			{
				if(responseData["shippingAddress"]!=null)
				{
					ShippingAddress = new TTAddressModel(responseData["shippingAddress"]);
				}
			}
			else
			{
				ShippingAddress = null;
			}

			if(responseData.Keys.Contains("survey"))
			{
				SetSurvey(responseData["survey"]);
			}
		}

	

		public string ObjectId { get; private set; }

		public TTPlayerModel Player { get; private set; }

		public TTAppModel App { get; private set; }

		public TTCampaignModel Campaign { get; private set; }

		public TTRewardStatus Status { get; private set; }

		public DateTime Timer { get; private set; }

		public int PlayerCreditBefore { get; private set; }

		public int PlayerCreditAfter { get; private set; }

		public TTRecordModel Created { get; private set; }

		public TTRecordModel Modified { get; private set; }

		public TTRewardModel Reward { get; private set; }

		public TTRewardInfoModel RewardInfo { get; private set; }

		public TTRewardDistributionModel RewardDistribution { get; private set; }

		public TTRewardDistributionInfoModel RewardDistributionInfo { get; private set; }

		public string Code { get; private set; }

		public int LocalPrice { get; private set; }

		public string Link { get; private set; }

		public TTSurveyRecordModel SurveyRecord { get; private set; }

		public TTSurveyModel Survey { get; private set; }

		public TTAddressModel ShippingAddress { get; private set; }

		private void SetSurvey(JsonData responseData)
		{
			// Both are reset first so at most one is set, and neither is set when the data is null
			// or has neither key.
			Survey = null;
			SurveyRecord = null;

			if(responseData==null) return;

			// surveyDetail is checked first, so data holding both keys becomes a Survey.
			if(responseData.Keys.Contains("surveyDetail"))
			{
				Survey = new TTSurveyModel(responseData);
			}
			else if(responseData.Keys.Contains("questions"))
			{
				SurveyRecord = new TTSurveyRecordModel(responseData);
			}
		}

		public override string ToString()
		{
			return string.Format("[TTRewardTransactionModel: ObjectId={0}]", ObjectId);
		}
	}
}
