/*
 * Redeems a catalogue reward, or claims a pending reward transaction, by posting survey answers
 * and an optional shipping address id, then updates the reward repository from the reply. Both
 * commands build their request through RewardPost.Send, so they share one set of headers and one
 * JSON body shape. Execute retains each command, and both of its REST callbacks end in Release.
 * Failures go through the overridden Fail, which passes false to the injected callback. A reply
 * with an error status also shows an alert, using the text that RewardPost.Message pulls out of
 * the reply.
 */
using UnityEngine;
using System;
using System.Net;
using System.Collections.Generic;
using strange.extensions.command.impl;
using LitJson;

namespace Fentaza.Framework
{
    /// <summary>
    /// Redeems the selected catalogue item with the survey answers (and the selected address when
    /// the reward ships). The new transaction becomes the selected one, the profile's credits
    /// follow it, and the callback gets true; on failure an alert shows and it gets false.
    /// </summary>
    public class PostRedeemRewardCommand : Command
    {
        [Inject] public IAuthenticationToken token { get; set; }
        [Inject] public ITTRewardRepositoryModel rewardRepo { get; set; }
        [Inject] public ITTPlayerProfile playerProfile { get; set; }
        [Inject] public ShowAlertSignal showAlert { get; set; }
        [Inject] public SurveyAnswers surveyAnswers { get; set; }
        [Inject] public Action<bool> callback { get; set; }

        public override void Execute()
        {
            Retain();
            if (Debug.isDebugBuild) Debug.Log("[Reward] Redeeming Reward");

            TTRewardItemModel item = rewardRepo.SelectedRewardItem;
            // The address is sent only when the item's distribution needs a physical address.
            // Otherwise it stays null, and RewardPost leaves out the "shippingAddress" key.
            TTAddressModel address = item.RewardDistribution.AddressType != TTPhysicalAddressType.None ? rewardRepo.SelectedAddress : null;
            // The object id is escaped so that characters such as '/' or spaces stay inside one
            // path segment.
            string url = "https://rewards-api.example/api/player/rewards/" + Uri.EscapeDataString(item.Reward.ObjectId) + "/redeem";
            RewardPost.Send(injectionBinder.GetInstance<ITTRestService>(), url, token, surveyAnswers, address, OnRequestComplete, OnError);
        }

        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            // Only 201 Created counts as a redeem success. Any other status, 200 included, takes
            // the failure branch.
            if (statusCode == HttpStatusCode.Created)
            {
                TTRewardTransactionModel transaction = new TTRewardTransactionModel(JsonMapper.ToObject(responseText));
                // The history list is null until it has been loaded once.
                if (rewardRepo.RewardTransactionList != null) rewardRepo.RewardTransactionList.Insert(0, transaction);
                // The new transaction becomes the selection even when the history list is null and
                // it could not be inserted.
                rewardRepo.SelectedRewardTransactionItem = transaction;
                // Credits come from the server's post-redeem balance on the transaction, not from
                // subtracting the cost here.
                playerProfile.Credits = transaction.PlayerCreditAfter;
                if (callback != null) callback(true);
            }
            else
            {
                if (Debug.isDebugBuild) Debug.LogError("[Reward] Fail Redeem Reward : " + statusCode + "-" + responseText);
                // The alert's dismiss action does nothing, so closing it is the end of the flow.
                showAlert.Dispatch(RewardPost.Message(responseText), () => { });
                Fail();
            }
            Release();
        }

        /// <summary>
        /// A transport error skips the alert and only reports false through Fail.
        /// </summary>
        private void OnError(string errorMessage)
        {
            Fail();
            Release();
        }

        /// <summary>
        /// Both failure paths run through here, so the callback gets false once per failure.
        /// base.Fail marks the command as failed first.
        /// </summary>
        public override void Fail()
        {
            base.Fail();
            if (callback != null) callback(false);
        }
    }

    /// <summary>
    /// Claims the selected reward transaction with the survey answers (and the selected address
    /// when the reward ships and the transaction has none yet). The claimed transaction replaces
    /// the selected one and the callback gets true; on failure an alert shows and it gets false.
    /// </summary>
    public class PostClaimRewardCommand : Command
    {
        [Inject] public IAuthenticationToken token { get; set; }
        [Inject] public ITTRewardRepositoryModel rewardRepo { get; set; }
        [Inject] public ShowAlertSignal showAlert { get; set; }
        [Inject] public SurveyAnswers surveyAnswers { get; set; }
        [Inject] public Action<bool> callback { get; set; }

        public override void Execute()
        {
            Retain();
            if (Debug.isDebugBuild) Debug.Log("[Reward] Claiming Reward");

            TTRewardTransactionModel transaction = rewardRepo.SelectedRewardTransactionItem;
            // The address is added only when the reward ships and the transaction has no
            // ShippingAddress yet. A physical reward that already carries an address sends only
            // the survey answers.
            TTAddressModel address = transaction.RewardDistribution.AddressType != TTPhysicalAddressType.None && transaction.ShippingAddress == null ? rewardRepo.SelectedAddress : null;
            string url = "https://rewards-api.example/api/player/rewardsTransactions/" + Uri.EscapeDataString(transaction.ObjectId) + "/claim";
            RewardPost.Send(injectionBinder.GetInstance<ITTRestService>(), url, token, surveyAnswers, address, OnRequestComplete, OnError);
        }

        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            // A claim succeeds on 200 OK, unlike a redeem, which expects 201.
            if (statusCode == HttpStatusCode.OK)
            {
                TTRewardTransactionModel claimed = new TTRewardTransactionModel(JsonMapper.ToObject(responseText));
                // The claimed copy is matched by ObjectId. The index is -1 when the list is null
                // or does not hold the transaction, and then only the selection is updated.
                int index = rewardRepo.RewardTransactionList == null ? -1 : rewardRepo.RewardTransactionList.FindIndex(t => t.ObjectId == claimed.ObjectId);
                if (index >= 0) rewardRepo.RewardTransactionList[index] = claimed;
                rewardRepo.SelectedRewardTransactionItem = claimed;
                if (callback != null) callback(true);
            }
            else
            {
                if (Debug.isDebugBuild) Debug.LogError("[Reward] Fail Claim Reward : " + statusCode + "-" + responseText);
                showAlert.Dispatch(RewardPost.Message(responseText), () => { });
                Fail();
            }
            Release();
        }

        private void OnError(string errorMessage)
        {
            Fail();
            Release();
        }

        public override void Fail()
        {
            base.Fail();
            if (callback != null) callback(false);
        }
    }

    /// <summary>
    /// The request both reward posts send: the survey answers and the shipping address id.
    /// </summary>
    static class RewardPost
    {
        public static void Send(ITTRestService rest, string url, IAuthenticationToken token, SurveyAnswers surveyAnswers, TTAddressModel address, delegateTTrestResponse onComplete, delegateTTrestError onError)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            // Null answers become an empty list, so the body always has the key, e.g.
            // {"surveyAnswers":[]}.
            data.Add("surveyAnswers", surveyAnswers != null ? surveyAnswers.surveyAnswers : new List<Answer>());
            if (address != null) data.Add("shippingAddress", address.objectID);

            rest.SetRequest(new Uri(url), TThttpMethod.Post, onComplete, onError);
            // Reward calls use the stored membership token as a Bearer token, not the app-secret
            // Membership scheme used at login.
            rest.SetHeader("Authorization", "Bearer " + token.membershipToken);
            rest.SetHeader("Content-Type", "application/json");
            rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            rest.SetHeader("Language", TTLocale.Language);
            rest.SetHeader("Country", TTLocale.Country);
            rest.RawData = System.Text.Encoding.UTF8.GetBytes(JsonMapper.ToJson(data));
            rest.Send();
        }

        /// <summary>The "message" of an error reply, else the reply itself.</summary>
        public static string Message(string responseText)
        {
            // The raw reply is returned whenever parsing throws JsonException, the reply is not an
            // object, or "message" is not a string. For example, {"message":"Out of stock"} yields
            // "Out of stock".
            try {
                JsonData data = JsonMapper.ToObject(responseText);
                if (data.IsObject && data.Keys.Contains("message") && data["message"].IsString) return (string)data["message"];
            } catch (JsonException) {
            }
            return responseText;
        }
    }
}
