/*
 * Holds one match: its id, both players, the leaderboard, both scores, the winner, status, extra
 * params and text. It is built either empty with scores at -1, or from a server JSON object. In
 * the JSON case, attacker, defender, leaderboard and status must be present, and the rest fall
 * back to defaults.
 */
using System;
using UnityEngine;
using LitJson;

namespace Fentaza.Framework
{
	public class TTMatchModel
	{
		public TTMatchModel()
		{
			AttackerScore = -1;
			DefenderScore = -1;
		}

		public TTMatchModel(JsonData responseData)
		{
			ObjectID = (responseData.Keys.Contains("_id"))?(string) responseData["_id"]:string.Empty;
			// A missing required key throws KeyNotFoundException, which
			// RequestMatchNotificationCommand catches as a failure.
			Attacker = new TTPlayerModel(responseData["attacker"]);
			Defender = new TTPlayerModel(responseData["defender"]);
			Leaderboard = new TTLeaderboardModel(responseData["leaderboard"]);
			Status = (string) responseData["status"];

			// Missing scores become -1, which the avatar view shows as ???. For example, an object
			// with no attackerScore gives AttackerScore -1, and an absent winner gives an empty
			// Winner.
			AttackerScore = (responseData.Keys.Contains("attackerScore"))?(int) responseData["attackerScore"]:-1;
			DefenderScore = (responseData.Keys.Contains("defenderScore"))?(int) responseData["defenderScore"]:-1;
			ExtraParams = (responseData.Keys.Contains("params"))?(string) responseData["params"]:string.Empty;
			Winner = (responseData.Keys.Contains("winner"))?(string) responseData["winner"]:string.Empty;
			description = (responseData.Keys.Contains("description"))?(string) responseData["description"]:string.Empty;
		}

		public string title{ get; set; }
		public string description{ get; set; }
		public string ObjectID { get; set; }
		public TTPlayerModel Attacker { get; set; }
		public TTPlayerModel Defender { get; set; }
		public TTLeaderboardModel Leaderboard { get; set; }
		public int AttackerScore { get; set; }
		public int DefenderScore { get; set; }
		public string Winner { get; set; }
		public string Status { get; set; }
		public string ExtraParams { get; set; }

		public override string ToString ()
		{
			return string.Format ("[TTMatchModel: title={0}, description={1}, ObjectID={2}, Attacker={3}, Defender={4}, Leaderboard={5}, AttackerScore={6}, DefenderScore={7}, Winner={8}, Status={9}, ExtraParams={10}]", title, description, ObjectID, Attacker, Defender, Leaderboard, AttackerScore, DefenderScore, Winner, Status, ExtraParams);
		}
	}
}
