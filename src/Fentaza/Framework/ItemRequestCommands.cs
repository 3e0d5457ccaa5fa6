/*
 * Keeps the player's item requests in step with the backend through three commands that share the
 * route and parser in ItemRequestJson and the repository's ItemRequests list. Gifting first sends
 * a social app request, then posts the chosen recipients to the backend and appends the requests
 * it creates. Listing replaces the list with the server's copy and hands it to a callback, and
 * fulfilling posts accept or decline for one request and swaps in the updated entry. Each command
 * retains itself while waiting, calls Fail on a bad status or transport error to stop the
 * sequence, and releases once its last reply is handled.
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
    /// Asks friends for an item, or gives them one: an app request goes out through the social
    /// service (to the friends the player picks), then the backend records one item request per
    /// recipient, which joins the player's item requests.
    /// </summary>
    public class GiftItemsCommand : Command
    {
        [Inject] public ISocialService socialService { get; set; }
        [Inject] public IAuthenticationToken token { get; set; }
        [Inject] public ITTItemRequestRepositoryModel itemRequestRepo { get; set; }
        [Inject] public string itemId { get; set; }
        [Inject] public TTGiftingType giftingType { get; set; }

        public override void Execute()
        {
            // Retained across the app request and the backend call.
            Retain();
            string facebookItemId;
            // Items without a social mapping use the game's own id in the app request data.
            if (!FentazaGiftingSettings.TryGetFacebookItemId(itemId, out facebookItemId)) facebookItemId = itemId;
            // Only Ask maps to "ask"; any other gifting type is treated as giving, both here and
            // in the backend body.
            string type = giftingType == TTGiftingType.Ask ? "ask" : "give";
            string message = giftingType == TTGiftingType.Ask ? "Could you send me " + itemId + "?" : "Here is " + itemId + " for you!";
            if (Debug.isDebugBuild) Debug.Log("[Gifting] " + type + " " + itemId);
            // Null recipients let the player pick friends. The data string joins type and social
            // id, e.g. Ask for item "life" with no mapping gives data "ask:life" and the message
            // "Could you send me life?".
            socialService.AppRequest(message, null, type + ":" + facebookItemId, OnAppRequestComplete);
        }

        private void OnAppRequestComplete(string[] recipients)
        {
            // When nothing was sent (a failure or no friend picked), the command fails and
            // releases without calling the backend.
            if (recipients == null || recipients.Length == 0)
            {
                if (Debug.isDebugBuild) Debug.LogWarning("[Gifting] App request not sent");
                Fail();
                Release();
                return;
            }
            Dictionary<string, object> data = new Dictionary<string, object>();
            data.Add("type", giftingType == TTGiftingType.Ask ? "ask" : "give");
            data.Add("item", itemId);
            // The body carries the game's item id, not the social one, and every recipient id the
            // app request returned.
            data.Add("to", recipients);

            ITTRestService rest = injectionBinder.GetInstance<ITTRestService>();
            rest.SetRequest(new Uri(ItemRequestJson.URIstring), TThttpMethod.Post, OnRequestComplete, OnError);
            rest.SetHeader("Authorization", "Bearer " + token.membershipToken);
            rest.SetHeader("Content-Type", "application/json");
            rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            rest.SetHeader("Language", TTLocale.Language);
            rest.SetHeader("Country", TTLocale.Country);
            rest.RawData = System.Text.Encoding.UTF8.GetBytes(JsonMapper.ToJson(data));
            rest.Send();
        }

        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            // Only 201 Created counts as success; the reply is read as a JSON array of item
            // requests.
            if (statusCode == HttpStatusCode.Created)
            {
                JsonData data = JsonMapper.ToObject(responseText);
                // New requests are appended without a duplicate check;
                // RequestItemRequestListCommand later replaces the whole list.
                for (int i = 0; i < data.Count; i++) itemRequestRepo.ItemRequests.Add(ItemRequestJson.Parse(data[i]));
                if (Debug.isDebugBuild) Debug.Log("[Gifting] " + data.Count + " item request(s) recorded");
            }
            else
            {
                if (Debug.isDebugBuild) Debug.LogError("[Gifting] Fail Record Item Request : " + statusCode + "-" + responseText);
                Fail();
            }
            Release();
        }

        /// <summary>
        /// Transport errors fail without a log.
        /// </summary>
        private void OnError(string errorMessage)
        {
            Fail();
            Release();
        }
    }

    /// <summary>
    /// Loads the item requests the player sent or must answer into the repository and hands them
    /// to the injected callback (null on failure, which stops the sequence).
    /// </summary>
    public class RequestItemRequestListCommand : Command
    {
        [Inject] public IAuthenticationToken token { get; set; }
        [Inject] public ITTItemRequestRepositoryModel itemRequestRepo { get; set; }
        /// <summary>
        /// On success this receives the repository's own list; on any failure it receives null
        /// through Fail.
        /// </summary>
        [Inject] public Action<List<TTItemRequestModel>> callback { get; set; }

        public override void Execute()
        {
            Retain();
            if (Debug.isDebugBuild) Debug.Log("[Notification] Requesting Item Requests");
            ITTRestService rest = injectionBinder.GetInstance<ITTRestService>();
            rest.SetRequest(new Uri(ItemRequestJson.URIstring), TThttpMethod.Get, OnRequestComplete, OnError);
            rest.SetHeader("Authorization", "Bearer " + token.membershipToken);
            rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            rest.SetHeader("Language", TTLocale.Language);
            rest.SetHeader("Country", TTLocale.Country);
            rest.Send();
        }

        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            if (statusCode == HttpStatusCode.OK)
            {
                JsonData data = JsonMapper.ToObject(responseText);
                // The list is cleared before refilling so it mirrors the server reply; an empty
                // array leaves it empty and still calls back with it.
                itemRequestRepo.ItemRequests.Clear();
                for (int i = 0; i < data.Count; i++) itemRequestRepo.ItemRequests.Add(ItemRequestJson.Parse(data[i]));
                if (callback != null) callback(itemRequestRepo.ItemRequests);
            }
            else
            {
                if (Debug.isDebugBuild) Debug.LogError("[Notification] Fail Get Item Requests : " + statusCode + "-" + responseText);
                Fail();
            }
            Release();
        }

        private void OnError(string errorMessage)
        {
            Fail();
            Release();
        }

        /// <summary>
        /// Both failure paths come through here, so the callback gets null before Release, and the
        /// base call stops the sequence.
        /// </summary>
        public override void Fail()
        {
            base.Fail();
            if (callback != null) callback(null);
        }
    }

    /// <summary>
    /// Accepts (gives the item) or declines the item request with the given id, then updates it
    /// in the repository; failure stops the sequence.
    /// </summary>
    public class FulfillItemRequestCommand : Command
    {
        [Inject] public IAuthenticationToken token { get; set; }
        [Inject] public ITTItemRequestRepositoryModel itemRequestRepo { get; set; }
        [Inject] public ShowAlertSignal showAlert { get; set; }
        [Inject] public bool accept { get; set; }
        [Inject] public string requestId { get; set; }

        public override void Execute()
        {
            Retain();
            if (Debug.isDebugBuild) Debug.Log("[Notification] " + (accept ? "Accepting" : "Declining") + " Item Request " + requestId);
            Dictionary<string, object> data = new Dictionary<string, object>();
            // The accept flag is the only field in the body, e.g. {"accept":false} to decline.
            data.Add("accept", accept);

            ITTRestService rest = injectionBinder.GetInstance<ITTRestService>();
            // The id is escaped so it stays one path segment, e.g. "a/b" becomes "a%2Fb".
            rest.SetRequest(new Uri(ItemRequestJson.URIstring + "/" + Uri.EscapeDataString(requestId) + "/fulfill"), TThttpMethod.Post, OnRequestComplete, OnError);
            rest.SetHeader("Authorization", "Bearer " + token.membershipToken);
            rest.SetHeader("Content-Type", "application/json");
            rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            rest.SetHeader("Language", TTLocale.Language);
            rest.SetHeader("Country", TTLocale.Country);
            rest.RawData = System.Text.Encoding.UTF8.GetBytes(JsonMapper.ToJson(data));
            rest.Send();
        }

        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            if (statusCode == HttpStatusCode.OK)
            {
                TTItemRequestModel updated = ItemRequestJson.Parse(JsonMapper.ToObject(responseText));
                // Replaces the entry with the same ObjectID, or appends the update when the
                // repository doesn't hold it yet, so the list gains no duplicate.
                int index = itemRequestRepo.ItemRequests.FindIndex(r => r.ObjectID == updated.ObjectID);
                if (index >= 0) itemRequestRepo.ItemRequests[index] = updated;
                else itemRequestRepo.ItemRequests.Add(updated);
            }
            else
            {
                if (Debug.isDebugBuild) Debug.LogError("[Notification] Fail Fulfill Item Request : " + statusCode + "-" + responseText);
                // Shows the raw response text to the player with a no-op OK handler before
                // failing.
                showAlert.Dispatch(responseText, () => { });
                Fail();
            }
            Release();
        }

        private void OnError(string errorMessage)
        {
            Fail();
            Release();
        }
    }

    /// <summary>
    /// The item request route and its reply's shape.
    /// </summary>
    static class ItemRequestJson
    {
        /// <summary>
        /// Shared by all three commands: a GET lists requests, a POST creates them, and a POST to
        /// an id's fulfill sub-path answers one.
        /// </summary>
        public const string URIstring = "https://api.game-platform.example/api/player/itemRequests";

        /// <summary>
        /// Maps one reply object to a model. It expects _id and status, sender and giver objects,
        /// and an item object with its own _id and name.
        /// </summary>
        public static TTItemRequestModel Parse(JsonData data)
        {
            TTItemRequestModel request = new TTItemRequestModel();
            request.ObjectID = (string)data["_id"];
            request.Sender = new TTPlayerModel(data["sender"]);
            request.Giver = new TTPlayerModel(data["giver"]);
            request.Item = new TTItemModel { ObjectId = (string)data["item"]["_id"], Name = (string)data["item"]["name"] };
            request.Status = (string)data["status"];
            return request;
        }
    }
}
