/*
 * Command that, when run, parses JSON text from a Resources text asset into a transaction model
 * and hands it to the injected callback.
 */
using System;
using UnityEngine;
using strange.extensions.command.impl;
using LitJson;

namespace Fentaza.Framework {
	public class TriggerAchievementCommandMock : Command {

		#region IOC
		[Inject] public string achievementId { get; set; }
		[Inject] public Action<TTAchievementTransactionModel> callback { get; set; }
		[Inject] public IAuthenticationToken token { get; set; }
		#endregion

		public override void Execute() {
			TextAsset dummyAsset = Resources.Load ("achievement result dummy") as TextAsset;
			JsonData dummyJsonData = JsonMapper.ToObject (dummyAsset.text);
			TTAchievementTransactionModel model = new TTAchievementTransactionModel (dummyJsonData);

			// The callback runs synchronously inside Execute; with no callback the parsed model is
			// simply dropped.
			if (callback != null) {
				callback (model);
			}

		}
	}
}
