/*
 * Exercises LitJson against a JSON text asset loaded from Resources in Awake. The checks read
 * fields through JsonData indexers, map JSON into typed models, serialize an object to JSON and
 * turn a top-level array into reward model lists. The on-screen Test button runs only the reward
 * transaction check, which logs the first item's reward name.
 */
using UnityEngine;
using Fentaza.Framework;
using System.Collections.Generic;
using LitJson;

namespace FeatureTest
{
	public class JsonTest : MonoBehaviour {
		TextAsset jsonText;

		void Awake()
		{
			jsonText = Resources.Load ("reward transaction dummy") as TextAsset;
		}

		void OnGUI()
		{
			if (GUILayout.Button("Test",TTUIUtility.buttonLayoutOption))
			{
				TestRewardTransactionList ();
			}
		}

		void TestJSON()
		{
			JsonData jsonData = JsonMapper.ToObject (jsonText.text);
			// Expects the root to be an object whose data key holds an array of objects, each with
			// a name.
			JsonData users = jsonData["data"];
			List<string> stringList = new List<string> ();
			for (int i = 0; i < users.Count; i++) {
				string name = (string)users[i]["name"];
				Debug.Log(name);
				stringList.Add (name);
			}
		}

		void TestJSONwithObject()
		{
			List<FBuser> users = JsonMapper.ToObject<FacebookData> (jsonText.text).data;
			foreach(FBuser user in users) {
				Debug.Log (string.Format ("uName : {0}, id : {1}", user.name, user.id));
			}
		}

		void TestDictionaryJSON()
		{
			SurveyAnswers dic = new SurveyAnswers ();
			dic.AddAnswer ("Dede");
			dic.AddAnswer (new List<string>(){"MP5","M4A1"});
			dic.AddAnswer ("lololollo");
			string json = JsonMapper.ToJson (dic);
			Debug.Log (json);
		}

		void TestRewardList()
		{
			JsonData jsonData = JsonMapper.ToObject (jsonText.text);
			Debug.Log (CreateRewardList (jsonData)[0].RewardInfo.Name);
		}

		List<TTRewardItemModel> CreateRewardList (JsonData jsonData)
		{
			List<TTRewardItemModel> list = new List<TTRewardItemModel> ();

			// jsonData must be an array; elements are passed to the model constructor in order, so
			// list index i matches array index i.
			for (int i = 0; i < jsonData.Count; i++)
			{
				TTRewardItemModel rewardItem = new TTRewardItemModel (jsonData [i]);
				list.Add (rewardItem);
			}
			return list;
		}

		void TestRewardTransactionList()
		{
			JsonData jsonData = JsonMapper.ToObject (jsonText.text);
			// An empty array gives an empty list, and the [0] index then throws.
			Debug.Log (CreateRewardTransactionList (jsonData)[0].RewardInfo.Name);
		}

		List<TTRewardTransactionModel> CreateRewardTransactionList (JsonData jsonData)
		{
			List<TTRewardTransactionModel> list = new List<TTRewardTransactionModel> ();

			for (int i = 0; i < jsonData.Count; i++)
			{
				TTRewardTransactionModel rewardTransaction = new TTRewardTransactionModel (jsonData [i]);
				list.Add (rewardTransaction);
			}
			return list;
		}
	}

	#region Models
	/// <summary>
	/// LitJson fills these properties by name, so the lowercase names here and in FBuser must match
	/// the JSON keys data, name and id.
	/// </summary>
	public class FacebookData
	{
		public List<FBuser> data { get; set; }
	}

	public class FBuser
	{
		public string name { get; set; }
		public string id { get; set; }
	}
	#endregion
}
