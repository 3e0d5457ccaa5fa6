namespace Fentaza.Framework
{
	/// <summary>SDK full-screen views; IDLE (0) is the state with none shown.</summary>
	public enum TTViewType { IDLE = 0, REWARD, NOTIFICATION, LEADERBOARD }

	public enum TTLoginModal { SOCIAL_LOGIN, CHECK_USER, LOGIN_FENTAZA, SIGNUP_FENTAZA, FORGOT_PASSWORD, RESET_PASSWORD, LOGIN_SUCCESS }

	public enum TTMatchModal { START_MATCH, MATCH_SENT, PLAY_MATCH, ARCHIVE_MATCH, END_MATCH }

	/// <summary>Sent lower-cased in the query's timeFrame; parsed from the time-frame dropdown text.</summary>
	public enum TTLeaderboardTimeFrame { AllTime, Weekly, Monthly, Daily }

	/// <summary>Names parse from the data's "category" (ignoring case); the URL form is ToCategoryString().</summary>
	public enum TTRewardCategory { None, Featured }

	/// <summary>Member names are shown as the reward header title.</summary>
	public enum RewardViewState { Catalogue, History, PlayerProfile, Redeem, Survey, Claim, Address }

	public enum AdsProvider { GoogleMobileAds, Chartboost, UnityAds }

	public enum AdsType { Video, Banner, Interstitial }

	public enum AnalyticsProvider { Amazon, Unity }

	/// <summary>Same numbers as the analytics SexEnum (M, F, U).</summary>
	public enum GenderEnum { Male = 0, Female = 1, Unknown = 2 }

	public enum SubButtonAction { NOTIF_OK, NOTIF_DENY, NOTIF_REDEEM, NOTIF_MORE_INFO }

	public enum TTSurveyAction { Redeem, Claim }

	public enum TTGiftingType { Ask, Give }

	/// <summary>Parsed from the transaction's "status", ignoring case.</summary>
	public enum TTRewardStatus { Pending, Claimed }

	/// <summary>Parsed from the distribution's "type", ignoring case.</summary>
	public enum TTRewardType { Digital, Physical }

	/// <summary>Built from the numeric "physicalAddressType"; 0 (absent) is None.</summary>
	public enum TTPhysicalAddressType { None = 0 }

	/// <summary>Parsed from the notification's "category", case-sensitive.</summary>
	public enum TTNotificationItemCategory { MATCH, REQUEST, REWARD }

	/// <summary>Score is 0, the category a score row without a known match state keeps.</summary>
	public enum TTUILeaderboardItemCategory { Score = 0, MatchCreated, MatchSent, MatchEnded, MatchReadyToArchive, MatchOpenForChallenge }

	/// <summary>Parsed from the achievement's "status", ignoring case.</summary>
	public enum TTAchievementStatus { Active, Inactive }

	public enum TTAchievementActionStatus { Active, Inactive }

	public enum TTAchievementActionType { Message }

	/// <summary>Parsed from the achievement transaction's "status", ignoring case.</summary>
	public enum TTAchievementTransactionStatus { Success, Failed }

	/// <summary>The lower-cased name is the key in Localization/TTLocalizedStrings_&lt;language&gt;.</summary>
	public enum TTLocalizationKey
	{
		CHECKING_USER_EMAIL, EMAIL_FORMAT_WRONG, EMPTY_EMAIL, EMPTY_FIELD, EMPTY_PASSWORD, EMPTY_RESET_CODE,
		EMPTY_RETYPE_PASSWORD, LOGIN_FAIL_BANNED, LOGIN_FAIL_PASSWORD_WRONG, LOGIN_PROCESS, MATCH_ARCHIVING,
		MATCH_CANCEL_FAIL, MATCH_CANCEL_PROCESS, MATCH_CANCEL_SUCCESS, MATCH_CREATE_FAIL, MATCH_CREATE_PROCESS,
		PASSWORD_MUST_BE_6, PASSWORD_NOT_MATCH, PLEASE_LOGIN_TO_REDEEM, REQUEST_RESET_CODE_FAIL,
		REQUEST_RESET_CODE_PROCESS, REQUEST_RESET_CODE_SUCCESS, RESET_PASSWORD_FAIL, RESET_PASSWORD_PROCESS,
		SIGNUP_FAIL, SIGNUP_PROCESS, YOU_WIN, YOU_LOSE, DAYS, HOURS, MINUTES
	}
}
