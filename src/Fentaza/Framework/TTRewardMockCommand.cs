using strange.extensions.command.impl;
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace Fentaza.Framework
{
    /**
    * this command is for requrest a list of reward information such as: name, description, points, reward image, etc
    */
    public class RequestRewardListCommandMock : Command
    {
        [Inject]
        public ITTRewardRepositoryModel rewardRepo { get; set; }

        [Inject]
        public TTRewardCategory TTRewardCategory { get; set; }

        [Inject]
        public Action<List<TTRewardItemModel>> callback { get; set; }

        /// <summary>
        /// With no Retain, this runs synchronously and the callback fires before Execute returns.
        /// </summary>
        public override void Execute()
        {
            /**
			 * Below section is for mock, since there is no API call yet
			 */
            TextAsset textAsset = Resources.Load("reward dummy") as TextAsset;
            // A missing asset, or one that is not a TextAsset, leaves textAsset null and this line
            // throws.
            JsonData jsonData = JsonMapper.ToObject(textAsset.text);
            // The list must be built before the callback reads RewardList from the repository.
            rewardRepo.CreateRewardList(jsonData);
            /**
			 * end of Mock
			 */
            if (callback != null)
            {
                // The callback is skipped when it is null, but the repository is still filled.
                callback(rewardRepo.RewardList);
            }
        }
    }

    /**
    * this command is to claim a reward transaction and save the information in the model
    */
    public class PostClaimRewardCommandMock : Command
    {
        [Inject]
        public IAuthenticationToken token { get; set; }

        [Inject]
        public ITTRewardRepositoryModel rewardRepo { get; set; }

        [Inject]
        public SurveyAnswers surveyAnswers { get; set; }

        [Inject]
        public Action<bool> callback { get; set; }

        public override void Execute()
        {
            /**
			 * Below section is for mock, since there is no API call yet
			 */
            TextAsset textAsset = Resources.Load("reward transaction dummy claimed") as TextAsset;
            JsonData jsonData = JsonMapper.ToObject(textAsset.text);
            rewardRepo.CreateRewardTransactionList(jsonData);
            // The first entry becomes the selected transaction, so an empty list throws here.
            rewardRepo.SelectedRewardTransactionItem = rewardRepo.RewardTransactionList [0];
            /**
			 * end of Mock
			 */
            if (callback != null)
            {
                // The result is true on every run that gets this far; only an exception prevents
                // it.
                callback(true);
            }
        }
    }

    /**
    * this command is for redeeming a reward
    */
    public class PostRedeemRewardCommandMock : Command
    {
        [Inject]
        public IAuthenticationToken token { get; set; }

        [Inject]
        public ITTRewardRepositoryModel rewardRepo { get; set; }

        [Inject]
        public SurveyAnswers surveyAnswers { get; set; }

        [Inject]
        public Action<bool> callback { get; set; }

        public override void Execute()
        {
            /**
			 * Below section is for mock, since there is no API call yet
			 */
            TextAsset textAsset = Resources.Load("reward transaction dummy") as TextAsset;
            // Reads the plain transaction sample, not the claimed one, before selecting its first
            // entry.
            JsonData jsonData = JsonMapper.ToObject(textAsset.text);
            rewardRepo.CreateRewardTransactionList(jsonData);
            rewardRepo.SelectedRewardTransactionItem = rewardRepo.RewardTransactionList [0];
            /**
			 * end of Mock
			 */
            if (callback != null)
            {
                callback(true);
            }
        }
    }

    /**
    * this command is for requrest a list of reward transations
    */
    public class RequestRewardTransactionListCommandMock : Command
    {
        [Inject]
        public IAuthenticationToken token { get; set; }

        [Inject]
        public ITTRewardRepositoryModel rewardRepo { get; set; }

        [Inject]
        public Action<List<TTRewardTransactionModel>> callback { get; set; }

        public override void Execute()
        {
            /**
			 * Below section is for mock, since there is no API call yet
			 */
            TextAsset textAsset = Resources.Load("reward transaction dummy") as TextAsset;
            JsonData jsonData = JsonMapper.ToObject(textAsset.text);
            // Uses the same sample file as the redeem command, so both produce the same list.
            rewardRepo.CreateRewardTransactionList(jsonData);
            /**
			 * end of Mock
			 */
            if (callback != null)
            {
                callback(rewardRepo.RewardTransactionList);
            }
        }
    }
}
