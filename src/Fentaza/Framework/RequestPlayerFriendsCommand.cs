/*
 * Loads the player's Facebook friends who have the app installed into the shared friends list and
 * then appends the player. The list is cleared before refilling, so repeated runs replace it
 * instead of growing it. The social score request reads this list, so it must finish first.
 */
using UnityEngine;
using strange.extensions.command.impl;
using Facebook;
using LitJson;

namespace Fentaza.Framework{
	public class RequestPlayerFriendsCommand : Command{
		
		#region Injects
		[Inject]
		public ITTPlayerFriends friends{ get; set;}

		[Inject]
		public ITTPlayerProfile playerProfile{ get; set; }
		#endregion

		public override void Execute(){
			Retain();
			FB.API("/me/friends?installed=1", HttpMethod.GET, OnRequestComplete);
		}

		void OnRequestComplete(FBResult result){
			Debug.Log("Facebook Friends ---");
			friends.PlayerFriends.Clear();
			Debug.Log(result.Text);
			JsonData jsonResponse = JsonMapper.ToObject(result.Text);
			// Each entry in the data array must have id and name strings.
			JsonData jsonFriends = jsonResponse["data"];
			for( int i = 0 ; i < jsonFriends.Count ; i++ ){
				TTPlayerModel friend = new TTPlayerModel(){ 
					ObjectID = (string)jsonFriends[i]["id"], 
					Name = (string)jsonFriends[i]["name"] 
				};
				friends.PlayerFriends.Add(friend);
				Debug.Log(friend);
			}

			// The player is appended last, so their own score is included when the list is sent as
			// friend ids.
			TTPlayerModel me = new TTPlayerModel(){
				ObjectID = FB.UserId,
				Name = playerProfile.Name
			};
			friends.PlayerFriends.Add(me);
			Release();
		}
	}
}
