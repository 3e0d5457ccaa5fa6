/*
 * Reads a record's at, ref and user values from JSON as strings. Each key is required, and user is
 * stored as UserObjectId.
 */
using LitJson;
using Core.Utilities;

namespace Fentaza.Framework
{
    public class TTRecordModel
    {
        public TTRecordModel(JsonData responseData)
        {
            At = (string)responseData["at"];
            Ref = (string)responseData["ref"];
            UserObjectId = (string)responseData["user"];
        }

        public string At { get; private set; }

        public string Ref { get; private set; }

        public string UserObjectId { get; private set; }
    }
}
