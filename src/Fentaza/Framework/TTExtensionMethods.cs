/*
 * Conversion helpers for the TT model types, plus date arithmetic for countdown timers. The date
 * helpers build on one another: Next finds the following given weekday, AbsoluteStart and
 * AbsoluteEnd give the midnights around a day, and the EndOf methods return the next period's
 * start as an exclusive boundary. The Countdown methods subtract the input from that boundary.
 */
using System.Linq;
using System.Collections.Generic;

using Fentaza.Framework;

namespace Fentaza.Framework
{
	public static class TTExtensionMethods {

		public static TTPlayerModel ToPlayerModel(this ITTPlayerProfile playerProfile) {
			return new TTPlayerModel {
				ObjectID = playerProfile.ObjectID,
				Name = playerProfile.Name
			};
		}
		
		/// <summary>
		/// Sets the leaderboard and returns editedMatch so calls can chain.
		/// </summary>
		public static TTMatchModel UpdateLeaderboard(this TTMatchModel editedMatch, TTLeaderboardModel leaderboard) {
			editedMatch.Leaderboard = leaderboard;
			return editedMatch;
		}

		public static TTMatchModel JoinMatchModel(this TTMatchModel editedMatch, TTMatchModel matchModel) {
			editedMatch.Attacker = matchModel.Attacker;
			editedMatch.Defender = matchModel.Defender;
			editedMatch.Leaderboard = matchModel.Leaderboard;
			return editedMatch;
		}

		public static List<string> ToMessageList (this TTAchievementActionsModel achievementAction) {
			return achievementAction.Actions.Select(element => element.Message).ToList();
		}

		/// <summary>
		/// Lowercases only the first two characters of the enum name, so a name such as FooBar
		/// becomes fooBar. A name shorter than two characters makes Substring throw.
		/// </summary>
		public static string ToCategoryString(this TTRewardCategory rewardCategory) {
			string originalString = rewardCategory.ToString();
			return originalString.Substring(0, 2).ToLower() + originalString.Substring(2);
		}

		/// <summary>
		/// The countryISO text asset is loaded and parsed on every call. Single matches Code
		/// case-sensitively and throws if no country, or more than one, has the code.
		/// </summary>
		public static TTCountry ToCountry(this string countryCode) {
			string textFileName = "countryISO";
			var jsonList = UnityEngine.Resources.Load<UnityEngine.TextAsset>(textFileName).text;
			var countryList = LitJson.JsonMapper.ToObject<List<TTCountry>>(jsonList);
			return countryList.Single(item => item.Code.Equals(countryCode));
		}

		/// <summary>
		/// Always moves forward 1 to 7 days and keeps the time of day. From Wednesday (3) to Monday
		/// (1), 1 &lt;= 3 so target becomes 8, and 5 days are added; asking for the same weekday
		/// adds 7.
		/// </summary>
		public static System.DateTime Next(this System.DateTime from, System.DayOfWeek dayOfWeek) {
			int start = (int)from.DayOfWeek;
			int target = (int)dayOfWeek;
			if (target <= start)
				target += 7;
			return from.AddDays(target - start);
		}

		public static System.TimeSpan CountdownToEndOfMonth(this System.DateTime dateTime) {
			System.DateTime endOfMonth = dateTime.EndOfMonth();
			return endOfMonth.Subtract(dateTime);
		}
		
		public static System.TimeSpan CountdownToEndOfWeek(this System.DateTime dateTime) {
			System.DateTime endOfWeek = dateTime.EndOfWeek();
			return endOfWeek.Subtract(dateTime);
		}

		public static System.TimeSpan CountdownToEndOfDay (this System.DateTime dateTime) {
			System.DateTime endOfDay = dateTime.AbsoluteEnd();
			return endOfDay.Subtract(dateTime);
		}
		
		public static System.DateTime EndOfMonth (this System.DateTime dateTime) {
			// Midnight after the month's last day, that is, the first moment of the next month;
			// the input's time of day is dropped.
			return new System.DateTime(dateTime.Year, dateTime.Month, System.DateTime.DaysInMonth(dateTime.Year, dateTime.Month)).AddDays(1);
		}

		/// <summary>
		/// On a Monday this returns the following Monday, not the same day.
		/// </summary>
		public static System.DateTime EndOfWeek (this System.DateTime dateTime) {
			// 1 is starting date monday
			return dateTime.Next(System.DayOfWeek.Monday).AbsoluteStart();
		}

		public static System.DateTime AbsoluteStart (this System.DateTime dateTime) {
			return dateTime.Date;
		}
		
		public static System.DateTime AbsoluteEnd (this System.DateTime dateTime) {
			return dateTime.AbsoluteStart().AddDays(1);
		}
	}
}
