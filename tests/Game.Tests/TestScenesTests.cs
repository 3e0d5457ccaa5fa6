using Xunit;

namespace Game.Tests
{
	/// <summary>The SDK's test scenes: the reward test view (T3), the JSON test (T4) and the HTTP sequence test (T5).</summary>
	public class TestScenesTests : MiscTest
	{
		[Fact] // T3
		public void RewardTestViewRunsListsRedeemAndClaimThroughTheMockCommands()
		{
			Start("reward-test");
			Press("Get Reward List", "Get Reward Transaction List");
			AssertLogged("=== [Reward List] ===", "Phone Credit 10k", "Quiz T-Shirt", "=== [Reward Transaction List] ===", "Phone Credit 10k", "Quiz T-Shirt");
			Press("Redeem Reward", "Claim Reward");
			AssertLogged("=== [Redeem Reward] === True", "=== [Claim Reward] === True");
		}

		[Fact] // T4
		public void JsonTestParsesAndLogsTheRewardTransactionDummy()
		{
			Start("json-test");
			Press("Test");
			Assert.Contains("Phone Credit 10k", Log);
		}

		[Fact] // T5
		public void HttpSequenceTestGetsAPlayerTokenThenAMembershipToken()
		{
			Start("http-test");
			Press("Test");
			Host.Wait(0.5f);
			AssertLogged("Request Player Token", "Player Token : <received>", "Membership Token : <received>");
		}

		[Fact] // T5: without a player token (a wrong password) the membership request is not made
		public void HttpSequenceStopsWithoutAPlayerToken()
		{
			Start("http-test").GetComponent<BestHTTPASyncSequenceTest>().password = "wrong";
			Press("Test");
			Host.Wait(0.5f);
			AssertLogged("Player Token : <none>", "Cannot Get Membership Token");
			Assert.Equal(1, Count("Request Complete"));
		}
	}
}
