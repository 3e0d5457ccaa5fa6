/*
 * Reads a reward code's ID, type and two counters from JSON. Every key is required, and useCount
 * and total must be JSON integers. The counters are copied as given, with no check between them.
 */
using System;
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTRewardCodeModel
    {
        public TTRewardCodeModel(JsonData responseData)
        {
            ObjectId = (string)responseData["_id"];
            UseCount = (int)responseData["useCount"];
            Total = (int)responseData["total"];
            Type = (string)responseData["type"];
        }

        public string ObjectId { get; private set; }

        public string Type { get; private set; }

        public int UseCount { get; private set; }

        public int Total { get; private set; }
    }
}
