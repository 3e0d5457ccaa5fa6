using System.Collections;
using strange.extensions.command.impl;
using UnityEngine;

namespace Fentaza.Framework
{
    /// <summary>
    /// Invites friends to the game through the social service; SendInviteCompletedSignal fires
    /// when the request is done, sent or not.
    /// </summary>
    public class SendInviteCommand : Command
    {
        const string inviteMessage = "Come and play with me!";

        [Inject] public ISocialService socialService { get; set; }
        [Inject] public SendInviteCompletedSignal inviteCompleted { get; set; }

        public override void Execute()
        {
            // Retained until the social service answers.
            Retain();
            socialService.AppRequest(inviteMessage, null, "invite", recipients => {
                if (Debug.isDebugBuild) Debug.Log("[Social] Invite " + (recipients != null ? "sent to " + recipients.Length : "not sent"));
                inviteCompleted.Dispatch();
                Release();
            });
        }
    }

    /// <summary>
    /// Posts the message to the player's feed, then reports the result.
    /// </summary>
    public class SocialPostCommand : Command
    {
        [Inject] public ISocialService socialService { get; set; }
        [Inject] public string message { get; set; }
        [Inject] public SocialPostCompletedSignal postCompleted { get; set; }

        public override void Execute()
        {
            Retain();
            socialService.Feed(message, null, isSuccess => {
                postCompleted.Dispatch(isSuccess);
                Release();
            });
        }
    }

    /// <summary>
    /// Posts a screenshot with the message as a photo, then reports the result.
    /// </summary>
    public class SocialPostScreenshotCommand : Command
    {
        [Inject] public ISocialService socialService { get; set; }
        [Inject] public IRoutineRunner routineRunner { get; set; }
        [Inject] public string message { get; set; }
        [Inject] public SocialPostScreenshotCompletedSignal postCompleted { get; set; }

        public override void Execute()
        {
            Retain();
            routineRunner.StartCoroutine(PostScreenshot());
        }

        private IEnumerator PostScreenshot()
        {
            yield return new WaitForEndOfFrame();
            Texture2D screenshot = new Texture2D(Screen.width, Screen.height);
            screenshot.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            screenshot.Apply();
            socialService.PostPhoto(message, screenshot.EncodeToPNG(), isSuccess => {
                postCompleted.Dispatch(isSuccess);
                Release();
            });
        }
    }

    /// <summary>
    /// Posts the image at a URL with its message as a photo, then reports the result.
    /// </summary>
    public class SocialPostImageCommand : Command
    {
        [Inject] public ISocialService socialService { get; set; }
        [Inject] public TTShareImageURLModel shareImage { get; set; }
        [Inject] public SocialPostImageCompletedSignal postCompleted { get; set; }

        public override void Execute()
        {
            Retain();
            socialService.PostPhoto(shareImage.Message, shareImage.ImageURL, isSuccess => {
                postCompleted.Dispatch(isSuccess);
                Release();
            });
        }
    }

    /// <summary>
    /// Posts a texture with the message as a photo, then reports the result.
    /// </summary>
    public class SocialPostImageTextureCommand : Command
    {
        [Inject] public ISocialService socialService { get; set; }
        [Inject] public Texture2D image { get; set; }
        [Inject] public string message { get; set; }
        [Inject] public SocialPostImageCompletedSignal postCompleted { get; set; }

        public override void Execute()
        {
            Retain();
            socialService.PostPhoto(message, image.EncodeToPNG(), isSuccess => {
                postCompleted.Dispatch(isSuccess);
                Release();
            });
        }
    }
}
