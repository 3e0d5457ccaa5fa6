/*
 * Wraps one leaderboard row: a score, an optional match and a display category. A row built from a
 * score alone is in the Score category. When a match is given, the category comes from the score
 * owner's side in it and the match status.
 */
using UnityEngine;

namespace Fentaza.Framework{
	public class UILeaderboardItemModel{
		private TTScoreModel _scoreModel;
		private TTMatchModel _matchModel;
		private TTUILeaderboardItemCategory _category;

		public UILeaderboardItemModel(TTScoreModel score){
			this._scoreModel = score;
			_category = TTUILeaderboardItemCategory.Score;
		}

		/// <summary>
		/// Score.Player must be non-null here, since the category lookup reads its ObjectID.
		/// </summary>
		public UILeaderboardItemModel(TTScoreModel score, TTMatchModel match){
			this._scoreModel = score;
			this._matchModel = match;
			SetMatchCategory();
		}

		public TTScoreModel ScoreModel{get{ return _scoreModel; }}
		public TTMatchModel MatchModel{get{ return _matchModel; }}

		public TTUILeaderboardItemCategory Category{get{ return _category; }}

		private void SetMatchCategory(){
			// As attacker: created or pending gives MatchCreated and ended gives MatchEnded. Any
			// other status leaves the category at the enum's default value.
			if(_scoreModel.Player.ObjectID.Equals(_matchModel.Attacker.ObjectID)){
				switch(_matchModel.Status){
				case "created":
				case "pending":
					_category = TTUILeaderboardItemCategory.MatchCreated;
					break;
				case "ended":
					_category = TTUILeaderboardItemCategory.MatchEnded;
					break;
				}
			}else if(_scoreModel.Player.ObjectID.Equals(_matchModel.Defender.ObjectID)){
				switch(_matchModel.Status){
				case "created":
					_category = TTUILeaderboardItemCategory.MatchCreated;
					break;
				case "pending":
					_category = TTUILeaderboardItemCategory.MatchSent;
					break;
				case "ended":
					_category = TTUILeaderboardItemCategory.MatchReadyToArchive;
					break;
				default:
					_category = TTUILeaderboardItemCategory.MatchOpenForChallenge;
					break;
				}
			}
		}

		public override string ToString(){
			// MatchModel is null for plain score rows, and string.Format prints it as empty.
			return string.Format ("[UILeaderboardItemModel: Score={0}, Friend={1}, category={2}, Match={3}]", ScoreModel.Score, ScoreModel.Player, Category, MatchModel);
		}
	}
}
