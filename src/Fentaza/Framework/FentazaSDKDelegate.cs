/*
 * Declares delegate types, nested in one class, that serve as callback signatures for SDK
 * completions: initialization, server time, login, save-file upload, download and delete, social
 * posts, achievements, in-app purchases, leaderboards, matches, asking for and giving items, and
 * view state. Most report a bool success flag. Others carry result data, such as a nullable
 * DateTime, downloaded text, an item ID, or leaderboard, score or match models. Two take no
 * arguments at all. The class holds no state or methods, so callers refer to the types as
 * FentazaSDKDelegate.delegateName.
 */
using System;
using System.Collections.Generic;
using Fentaza.Framework;

namespace Fentaza.Framework {
    public  class FentazaSDKDelegate
    {
        public delegate void delegateInitComplete(bool isInitSuccess);
        /// <summary>
        /// The parameter is nullable, so a handler can receive null instead of a time and should
        /// check HasValue before reading it.
        /// </summary>
        public delegate void delegateServerTimeComplete(DateTime? utcTime);
        public delegate void IAPinitCompleteHandler(bool isSuccess);
        public delegate void delegateLoginComplete(bool isLoginSuccess);
        public delegate void delegateUploadSaveFileComplete(bool isUploadSuccess);
        public delegate void delegateDeleteSaveFileComplete(bool isDeleteSuccess);
        public delegate void delegateSocialPostComplete(bool isSuccess);
        public delegate void delegateSocialPostImageComplete(bool isSuccess);
        public delegate void delegateSocialPostScreenshotComplete(bool isSuccess);
        /// <summary>
        /// Hands back the downloaded content as text rather than a success flag.
        /// </summary>
        public delegate void delegateDownloadSaveFileComplete(string downloadedText);
        public delegate void delegateAchievementTriggerComplete(bool isSuccess);
        public delegate void delegateAchievementToastClicked();
        /// <summary>
        /// The purchase, failed-purchase and fake-purchase handlers identify the item by its string
        /// ID and carry no success flag.
        /// </summary>
        public delegate void IAPPurchaseCompleteHandler(string itemID);
        public delegate void IAPPurchaseFailedHandler(string itemID);
        public delegate void IAPRestoreCompleteHandler(bool isSuccess);
        public delegate void delegateSubmitLeaderboardScoreComplete(bool isSuccess);
        /// <summary>
        /// Leaderboard, score and match callbacks deliver model objects or lists directly rather
        /// than a flag.
        /// </summary>
        public delegate void delegateGetLeaderboardInfoComplete(TTLeaderboardModel leaderboard);
        public delegate void delegateGetLeaderboardScoreComplete(List<TTScoreModel> globalScores);
        public delegate void delegateGetMatchesComplete(List<TTMatchModel> matches);
        public delegate void delegateMatchCreate(TTMatchModel match);
        public delegate void delegateAskItemComplete(bool isSuccess);
        public delegate void IAPFakePurchaseHandler(string itemID);
        public delegate void delegateFentazaViewStateHandler(bool isFentazaViewShown);
        public delegate void delegateInviteFriendsComplete();
        public delegate void delegateMatchArchive(bool isSuccess);
        public delegate void delegateMatchCancel(bool isSuccess);
        public delegate void delegateGiveItemComplete(bool isSuccess);
        public delegate void delegateUnlinkCompleteHandler(bool isUnlinkSuccess);
    }
}
