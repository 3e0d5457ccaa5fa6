/*
 * IMGUI demo page for login and social sharing. The login buttons come first, then a 15-pixel gap,
 * then buttons for inviting friends and for posting a message, a screenshot, an image, or an image
 * URL. Each result is logged.
 */
using UnityEngine;
using Fentaza.Framework;

public class SocialDemoView : BaseDemoView
{
	const string message = "Demo post";
	const string imageURL = "https://example.com/demo.png";

	public SocialDemoView()
	{
		type = DemoViewType.SocialFeature;
	}

	public override void Render()
	{
		// The social calls need a logged-in player, so the login calls come first.
		if (GUILayout.Button("Show Login View", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Authentication.ShowLoginView(isSuccess => Debug.Log("Login : " + isSuccess));
		}
		if (GUILayout.Button("Logout", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Authentication.Logout();
		}
		if (GUILayout.Button("Unlink Facebook", TTUIUtility.buttonLayoutOption))
		{
			// The unlink result arrives through a callback, while Logout gives no result to log.
			FentazaSDK.Authentication.UnlinkFacebook(isSuccess => Debug.Log("Unlink Facebook : " + isSuccess));
		}
		GUILayout.Space(15);
		if (GUILayout.Button("Invite Friends", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Social.ShowInviteFriendsView(() => Debug.Log("Invite Friends complete"));
		}
		if (GUILayout.Button("Post", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Social.ShowPostView(message, isSuccess => Debug.Log("Post : " + isSuccess));
		}
		if (GUILayout.Button("Post Screenshot", TTUIUtility.buttonLayoutOption))
		{
			FentazaSDK.Social.PostScreenshot(message, isSuccess => Debug.Log("Post Screenshot : " + isSuccess));
		}
		if (GUILayout.Button("Post Image", TTUIUtility.buttonLayoutOption))
		{
			// The posted image is a newly created 2 by 2 texture, so this tests the texture
			// overload without needing real artwork.
			FentazaSDK.Social.PostImage(new Texture2D(2, 2), message, isSuccess => Debug.Log("Post Image : " + isSuccess));
		}
		if (GUILayout.Button("Post Image URL", TTUIUtility.buttonLayoutOption))
		{
			// This overload takes the message first and then an image URL, while the one above
			// takes a Texture2D first.
			FentazaSDK.Social.PostImage(message, imageURL, isSuccess => Debug.Log("Post Image URL : " + isSuccess));
		}
		RenderBack();
	}
}
