/*
 * Builds a leaderboard description from a JSON object. "_id" must be present, and a missing one
 * throws KeyNotFoundException, which the info request catches. The other fields fall back when
 * absent: name and status to empty strings, enableMatchmaking to false, and sort to 1.
 */
using LitJson;

namespace Fentaza.Framework{
	public class TTLeaderboardModel{

		public string ObjectID{ get; set; }
		public string Name{ get; set; }
		public bool EnableMatchmaking{ get; set; }
		public string Status{ get; set; }
		public int Sort{ get; set; }

		public TTLeaderboardModel(JsonData responseData){
			this.ObjectID = (string)responseData["_id"];
			this.Name = responseData.Keys.Contains("name") ? (string)responseData["name"] : string.Empty;
			this.Status = responseData.Keys.Contains("status") ? (string)responseData["status"] : string.Empty;
			this.EnableMatchmaking = responseData.Keys.Contains("enableMatchmaking") ? (bool)responseData["enableMatchmaking"] : false;
			// A board returned without a sort key gets Sort = 1.
			this.Sort = responseData.Keys.Contains("sort") ? (int)responseData["sort"] : 1;
		}

		public override string ToString(){
			return string.Format ("[TTLeaderboardModel: ObjectID={0}, Name={1}, EnableMatchmaking={2}, Status={3}, Sort={4}]", ObjectID, Name, EnableMatchmaking, Status, Sort);
		}


	}
}
