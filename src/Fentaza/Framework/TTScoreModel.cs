/*
 * Parses one score entry from JSON. "_id", "player" and "value" must all be present. A null player
 * value gives a null Player, which the social row builder treats as a plain score row.
 */
using LitJson;

namespace Fentaza.Framework{
	public class TTScoreModel{

		public string ObjectId{ get; set; }
		public TTPlayerModel Player{ get; set; }
		public int Score{ get; set; }

		public TTScoreModel(JsonData responseData){
			this.ObjectId = (string)responseData["_id"];
			this.Player = responseData["player"] != null ? new TTPlayerModel(responseData["player"]) : null;
			this.Score = (int)responseData["value"];
		}

		public override string ToString(){
			return string.Format ("[TTScoreModel: ObjectId={0}, Player={1}, Score={2}]", ObjectId, Player, Score);
		}
	}


}
