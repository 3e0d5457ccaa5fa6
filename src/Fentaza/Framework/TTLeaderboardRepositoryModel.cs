/*
 * Holds the leaderboard state shared by the request commands: the current leaderboard, its scores
 * and matches, and the UI rows built from them. Setting a new leaderboard clears the stored scores
 * and matches. The score and match setters replace the lists wholesale. The two generator methods
 * refill one shared item list, plain score rows for global boards and rows paired with matches for
 * social boards. LeaderboardRequestModel carries a board id and time frame into the request
 * commands.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;

namespace Fentaza.Framework{
	public class TTLeaderboardRepositoryModel : ITTLeaderboardRepositoryModel{

		#region Injects
		[Inject]
		public ITTPlayerProfile playerProfile{ get; set; }
		#endregion

		public string LeaderboardId{ get; set; }
		/// <summary>
		/// Both this and IsMatchmakingEnable read the current leaderboard, so
		/// SetLeaderboardInformation must have run first.
		/// </summary>
		public string LeaderboardName{get{return _currentLeaderboard.Name;}}

		public bool IsMatchmakingEnable{get{return _currentLeaderboard.EnableMatchmaking;}}

		private TTLeaderboardModel _currentLeaderboard;
		private List<UILeaderboardItemModel> _leaderboardItems = new List<UILeaderboardItemModel>();
		private List<TTScoreModel> _scores = new List<TTScoreModel>();
		private List<TTMatchModel> _matches = new List<TTMatchModel>();

		public TTLeaderboardModel CurrentLeaderboard{get{ return _currentLeaderboard; }}
		public List<TTMatchModel> Matches{get{ return _matches; }}

		public void SetLeaderboardInformation(TTLeaderboardModel leaderboard){
			_currentLeaderboard = leaderboard;
			_matches.Clear();
			_scores.Clear();
		}

		/// <summary>
		/// The previous list is emptied before the reference is swapped, so anyone still holding
		/// the old Scores list sees it become empty.
		/// </summary>
		public void AddScores(List<TTScoreModel> scores){
			_scores.Clear();
			_scores = scores;
		}

		public void AddMatches(List<TTMatchModel> matches){
			_matches.Clear();
			_matches = matches;
		}

		public List<TTScoreModel> Scores{ get { return _scores; } }

		/// <summary>
		/// One row per score in stored order. The same list instance is returned each time, so the
		/// next generate call clears what an earlier caller got.
		/// </summary>
		public List<UILeaderboardItemModel> GenerateScoreLeaderboardItems(){
			_leaderboardItems.Clear();

			for(int i = 0; i < _scores.Count; i++){
				_leaderboardItems.Add(new UILeaderboardItemModel(_scores[i]));
			}

			return _leaderboardItems;
		}

		/// <summary>
		/// For example, with scores for self, B and C and one match of self against B: self gets a
		/// plain row, B gets a row with that match, and C gets a new match if matchmaking is
		/// enabled, otherwise a plain row.
		/// </summary>
		public List<UILeaderboardItemModel> GenerateMatchmakingLeaderboardItems(){
			_leaderboardItems.Clear();

			Debug.Log("Scores : " + _scores.Count);
			for(int i = 0; i < _scores.Count; i++){
				
				// An entry without a player, like the player's own, gets a plain score row.
				if(_scores[i].Player == null || _scores[i].Player.ObjectID.Equals(playerProfile.ObjectID)){
					_leaderboardItems.Add(new UILeaderboardItemModel(_scores[i]));
				}else{

					bool hasMatched = false;

					// A match counts for the player whether they are its attacker or its defender.
					for(int j=0; j< _matches.Count; j++){
						if(_scores[i].Player.ObjectID.Equals(_matches[j].Attacker.ObjectID) || _scores[i].Player.ObjectID.Equals(_matches[j].Defender.ObjectID)){
							// The match is refreshed against the current leaderboard before it
							// goes into a row.
							_matches[j].UpdateLeaderboard(_currentLeaderboard);
							_leaderboardItems.Add(new UILeaderboardItemModel(_scores[i], _matches[j]));
							hasMatched = true;
							// One row per player: the first of their matches in the list.
							break;
						}
					}

					if(!hasMatched){
						// The new match puts the local player as attacker and the score owner as
						// defender. This places the row in the defender branch of the category
						// rules.
						if(IsMatchmakingEnable){
							TTMatchModel match = new TTMatchModel(){
								Attacker = playerProfile.ToPlayerModel(),
								Defender = _scores[i].Player
							};
							match.UpdateLeaderboard(_currentLeaderboard);
							_leaderboardItems.Add(new UILeaderboardItemModel(_scores[i], match));
						}else{
							_leaderboardItems.Add(new UILeaderboardItemModel(_scores[i]));
						}
					}
				}
			}

			return _leaderboardItems;
		}
	}

	/// <summary>
	/// Request parameters shared by the score and info commands; with no time frame given, it
	/// defaults to AllTime.
	/// </summary>
	public class LeaderboardRequestModel{
		public string LeaderboardId{get; private set;}
		public TTLeaderboardTimeFrame TimeFrame{get; private set;}

		public LeaderboardRequestModel(string leaderboardId){
			this.LeaderboardId = leaderboardId;
			this.TimeFrame = TTLeaderboardTimeFrame.AllTime;
		}

		public LeaderboardRequestModel(string leaderboardId, TTLeaderboardTimeFrame timeFrame){
			this.LeaderboardId = leaderboardId;
			this.TimeFrame = timeFrame;
		}
	}
}
