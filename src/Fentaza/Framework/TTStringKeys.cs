/*
 * Groups string keys and resource paths into nested classes: a membership token key, parser field
 * names, and slash-separated paths for views, modals, pop-ups and placeholder images. Each path
 * constant writes out its group's directoryPath prefix literally instead of building on it, so the
 * prefix and the full paths must be edited together.
 */
namespace Fentaza.Framework
{
	public class TTStringKeys {
		public const string membershipToken = "membershipToken";

		
		/// <summary>
		/// These are static readonly fields rather than const, so their values are read at run time
		/// and cannot appear in switch case labels or attribute arguments.
		/// </summary>
		public class Parsers {
			public static readonly string notificationItemsInfo = "notification_items_info";
			public static readonly string category = "category";
			public static readonly string title = "title";
			public static readonly string description = "description";
			public static readonly string imageURL = "imageURL";
		}

		public class Views {
			public const string directoryPath = "Views/";
			public const string REWARD = "Views/TT Reward";
			public const string NOTIFICATION = "Views/TT Notification";
			public const string LEADERBOARD = "Views/TT Leaderboard";
		}

		public class MatchModals {
			public const string directoryPath = "Modals/Match/";
			public const string START_MATCH = "Modals/Match/TT Start Match";
			public const string MATCH_SENT = "Modals/Match/TT Match Sent";
			/// <summary>
			/// The path ends in Play Match, not Accept Match, so search by the path text rather
			/// than the constant name when locating its target.
			/// </summary>
			public const string ACCEPT_MATCH = "Modals/Match/TT Play Match";
			public const string ARCHIVE_MATCH = "Modals/Match/TT Archive Match";
			public const string END_MATCH = "Modals/Match/TT End Match";
		}

		public class LoginModals {
			public const string directoryPath = "Modals/Authentication/";
			public const string SOCIAL_LOGIN = "Modals/Authentication/TT Social Login";
			public const string INSERT_EMAIL = "Modals/Authentication/TT Insert Email";
			public const string LOGIN = "Modals/Authentication/TT Login Fentaza";
			public const string SIGN_UP = "Modals/Authentication/TT SignUp Fentaza";
			public const string FORGOT_PASSWORD = "Modals/Authentication/TT Request Code";
			public const string RESET_PASSWORD = "Modals/Authentication/TT Reset Password";
			public const string LOGIN_SUCCESS = "Modals/Authentication/TT Login Success";
		}

		public class PopUps {
			public const string directoryPath = "Modals/Notification/";
			public const string ALERT = "Modals/Notification/TT Alert";
			public const string TOAST = "Modals/Notification/TT Toast";
			public const string LOADING = "Modals/Notification/TT Loading";
		}

		public class PlaceholderImage {
			/// <summary>
			/// This group's directoryPath is private, so only this class can read it.
			/// </summary>
			private const string directoryPath = "TT Placeholder Image/";
			public const string icon = "TT Placeholder Image/Placeholder Icon";
			public const string AVATAR = "TT Placeholder Image/Avatar Placeholder Image";
			public const string REWARD = "TT Placeholder Image/Reward Placeholder Image";
		}
	}
}
