/*
 * Reads an app record from JSON. All five keys are required, and creditConversion must be a JSON
 * integer for the int cast to succeed.
 */
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTAppModel
    {
        public TTAppModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
            Status = (string)responseData["status"];
            CreditConversion = (int)responseData["creditConversion"];
            Company = (string)responseData["company"];
            FacebookAppId = (string)responseData["facebookAppId"];
        }

        public string ObjectId { get; private set; }

        public string Status { get; private set; }

        public int CreditConversion { get; private set; }

        public string Company { get; private set; }

        public string FacebookAppId { get; private set; }
    }
}
