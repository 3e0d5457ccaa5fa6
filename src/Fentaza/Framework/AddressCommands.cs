/*
 * StrangeIoC commands list, create, update and delete the player's delivery addresses over one
 * REST resource, keeping the injected profile's Addresses list in step with what the server
 * returns. Each Execute retains the command and passes an HTTP method, an optional id and an
 * optional body to AddressRequest.Send. Whichever of OnRequestComplete or OnError the rest service
 * calls invokes the optional callback and then releases the command. On an unexpected status or an
 * error, the local list is left untouched and the callback gets false or null.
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
    /// Loads the player's delivery addresses into playerProfile.Addresses; the callback reports
    /// success.
    /// </summary>
    public class GetAddressListCommand : Command
    {
        [Inject] public IAuthenticationToken token { get; set; }
        [Inject] public ITTPlayerProfile playerProfile { get; set; }
        [Inject] public Action<bool> callback { get; set; }

        public override void Execute()
        {
            // Retain keeps the command from being finished when Execute returns; the matching
            // Release is in each response handler.
            Retain();
            if (Debug.isDebugBuild) Debug.Log("[Address] Requesting Address List");
            // No id and no body, so the GET goes to the collection itself.
            AddressRequest.Send(injectionBinder.GetInstance<ITTRestService>(), TThttpMethod.Get, null, token, null, OnRequestComplete, OnError);
        }

        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            if (statusCode == HttpStatusCode.OK)
            {
                JsonData data = JsonMapper.ToObject(responseText);
                // The server's list replaces the whole local list, so a response with two objects
                // leaves exactly two entries whatever was there before.
                playerProfile.Addresses.Clear();
                // data is indexed as an array, so the response body is expected to be a JSON array
                // of address objects.
                for (int i = 0; i < data.Count; i++) playerProfile.Addresses.Add(new TTAddressModel(data[i]));
                if (callback != null) callback(true);
            }
            else
            {
                if (Debug.isDebugBuild) Debug.LogError("[Address] Fail Get Address List : " + statusCode + "-" + responseText);
                if (callback != null) callback(false);
            }
            Release();
        }

        private void OnError(string errorMessage)
        {
            // The error text is neither logged nor passed on; the caller only sees false.
            if (callback != null) callback(false);
            Release();
        }
    }

    /// <summary>
    /// Saves a new address; the callback gets the stored address (with its id), or null.
    /// </summary>
    public class CreateAddressCommand : Command
    {
        [Inject] public IAuthenticationToken token { get; set; }
        [Inject] public ITTPlayerProfile playerProfile { get; set; }
        [Inject] public TTAddressModel address { get; set; }
        [Inject] public Action<TTAddressModel> callback { get; set; }

        public override void Execute()
        {
            Retain();
            if (Debug.isDebugBuild) Debug.Log("[Address] Creating Address");
            AddressRequest.Send(injectionBinder.GetInstance<ITTRestService>(), TThttpMethod.Post, null, token, address, OnRequestComplete, OnError);
        }

        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            TTAddressModel created = null;
            // Only 201 Created counts as success here; any other status, 200 OK included, adds
            // nothing and yields null.
            if (statusCode == HttpStatusCode.Created)
            {
                // The model is built from the response rather than the injected address, so it
                // carries the id the server assigned.
                created = new TTAddressModel(JsonMapper.ToObject(responseText));
                playerProfile.Addresses.Add(created);
            }
            else if (Debug.isDebugBuild)
            {
                Debug.LogError("[Address] Fail Create Address : " + statusCode + "-" + responseText);
            }
            // The callback runs on both branches: with the new model, or with null when creation
            // failed.
            if (callback != null) callback(created);
            Release();
        }

        private void OnError(string errorMessage)
        {
            if (callback != null) callback(null);
            Release();
        }
    }

    /// <summary>
    /// Saves the edited fields of an address; the callback reports success.
    /// </summary>
    public class UpdateAddressCommand : Command
    {
        [Inject] public IAuthenticationToken token { get; set; }
        [Inject] public ITTPlayerProfile playerProfile { get; set; }
        [Inject] public TTAddressModel address { get; set; }
        [Inject] public Action<bool> callback { get; set; }

        public override void Execute()
        {
            Retain();
            if (Debug.isDebugBuild) Debug.Log("[Address] Updating Address");
            // The injected address must already have an objectID, taken from a list or create
            // response, because it names the resource to replace.
            AddressRequest.Send(injectionBinder.GetInstance<ITTRestService>(), TThttpMethod.Put, address.objectID, token, address, OnRequestComplete, OnError);
        }

        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            bool isSuccess = statusCode == HttpStatusCode.OK;
            if (isSuccess)
            {
                TTAddressModel updated = new TTAddressModel(JsonMapper.ToObject(responseText));
                // The local entry with the same objectID is swapped for the server's copy; if none
                // is found, for example because the list was never loaded, the list stays as it is
                // and the callback still gets true.
                int index = playerProfile.Addresses.FindIndex(a => a.objectID == updated.objectID);
                if (index >= 0) playerProfile.Addresses[index] = updated;
            }
            else if (Debug.isDebugBuild)
            {
                Debug.LogError("[Address] Fail Update Address : " + statusCode + "-" + responseText);
            }
            if (callback != null) callback(isSuccess);
            Release();
        }

        private void OnError(string errorMessage)
        {
            if (callback != null) callback(false);
            Release();
        }
    }

    /// <summary>
    /// Deletes an address; the callback reports success.
    /// </summary>
    public class DeleteAddressCommand : Command
    {
        [Inject] public IAuthenticationToken token { get; set; }
        [Inject] public ITTPlayerProfile playerProfile { get; set; }
        [Inject] public TTAddressModel address { get; set; }
        [Inject] public Action<bool> callback { get; set; }

        public override void Execute()
        {
            Retain();
            if (Debug.isDebugBuild) Debug.Log("[Address] Deleting Address");
            AddressRequest.Send(injectionBinder.GetInstance<ITTRestService>(), TThttpMethod.Delete, address.objectID, token, null, OnRequestComplete, OnError);
        }

        private void OnRequestComplete(HttpStatusCode statusCode, string responseText)
        {
            // Both 204 No Content and 200 OK count as a completed deletion.
            bool isSuccess = statusCode == HttpStatusCode.NoContent || statusCode == HttpStatusCode.OK;
            if (isSuccess)
            {
                // Removal matches on objectID, so every local entry with that id goes, and an id
                // that is not in the list is not an error.
                playerProfile.Addresses.RemoveAll(a => a.objectID == address.objectID);
            }
            else if (Debug.isDebugBuild)
            {
                Debug.LogError("[Address] Fail Delete Address : " + statusCode + "-" + responseText);
            }
            if (callback != null) callback(isSuccess);
            Release();
        }

        private void OnError(string errorMessage)
        {
            if (callback != null) callback(false);
            Release();
        }
    }

    /// <summary>
    /// The address requests: the list, or one address by id, with the fields as the body.
    /// </summary>
    static class AddressRequest
    {
        /// <summary>
        /// Base address of the collection; a single address is reached by appending its id as one
        /// path segment.
        /// </summary>
        const string URIstring = "https://rewards-api.example/api/player/addresses";

        public static void Send(ITTRestService rest, TThttpMethod method, string addressId, IAuthenticationToken token, TTAddressModel address, delegateTTrestResponse onComplete, delegateTTrestError onError)
        {
            // EscapeDataString also escapes slashes, so an id "a/b" becomes ".../addresses/a%2Fb"
            // and stays a single segment.
            string url = addressId == null ? URIstring : URIstring + "/" + Uri.EscapeDataString(addressId);
            rest.SetRequest(new Uri(url), method, onComplete, onError);
            // Every request carries the membership token as a bearer token, plus the device id,
            // language and country headers.
            rest.SetHeader("Authorization", "Bearer " + token.membershipToken);
            rest.SetHeader("Device-ID", DeviceInfo.GetUniqueID());
            rest.SetHeader("Language", TTLocale.Language);
            rest.SetHeader("Country", TTLocale.Country);
            // Only create and update pass an address. Its seven fields go as a UTF-8 JSON object,
            // and objectID is not part of the body.
            if (address != null)
            {
                Dictionary<string, object> data = new Dictionary<string, object>();
                data.Add("address1", address.address1);
                data.Add("address2", address.address2);
                data.Add("city", address.city);
                data.Add("state", address.state);
                data.Add("country", address.country);
                data.Add("postcode", address.postcode);
                data.Add("phone", address.phone);
                rest.SetHeader("Content-Type", "application/json");
                rest.RawData = System.Text.Encoding.UTF8.GetBytes(JsonMapper.ToJson(data));
            }
            // Send comes last, after the request, headers and body have been set on this rest
            // service instance.
            rest.Send();
        }
    }
}
