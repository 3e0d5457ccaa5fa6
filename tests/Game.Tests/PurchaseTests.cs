using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>F15: the SDK's purchases from the demo's IAP view, the store offering the demo's item.</summary>
	public class PurchaseTests : MiscTest
	{
		public override void Dispose()
		{
			// The IAP view listens to the SDK's static purchase events while shown: leave it, so no later test hears it.
			Host.Press("Back");
			Unibiller.TestAnswerPaid = false;
			base.Dispose();
		}

		[Fact] // F15
		public void DemoPurchaseFailsWhileTheBillingAnswersUnpaidRestoreAndPriceAnswer()
		{
			Start("demo");
			// The view is made once and reused; it listens only while shown, so the failure is reported once.
			Press("IAP", "Back", "IAP", "Purchase extra_chance");
			Assert.Equal(1, Count("Purchase Failed : extra_chance"));
			Assert.DoesNotContain("Purchase Complete", Log);
			Press("Restore", "Get Localized Price extra_chance");
			AssertLogged("Restore Complete : True", "Price : Rp 10.000");
		}

		[Fact] // F15: one transaction at a time; a paid answer (the test's own switch) completes and is recorded
		public void TheBillerTakesOneTransactionAtATimeAndAPaidPurchaseIsRecordedInAnalytics()
		{
			Start("demo");
			Press("IAP");
			UnityHost.PressGui("Purchase extra_chance");
			UnityHost.PressGui("Restore");
			Host.Step();
			Assert.Contains("[UNIBILL] : Biller in Process, Cannot do Transaction", Log);

			Host.Step();
			Unibiller.TestAnswerPaid = true;
			Press("Purchase extra_chance");
			Assert.Contains("Purchase Complete : extra_chance", Log);
			Assert.Contains("[Amazon Mobile Analytics stand-in] RecordEvent _monetization.purchase {} extra_chance x1 10000 IDR Android test-order-", Log);
			Assert.Contains("[Unity Analytics stand-in] Transaction extra_chance 10000 IDR", Log);
		}
	}
}
