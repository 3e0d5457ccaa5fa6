using System;
using UnityEngine;
using strange.extensions.signal.impl;

namespace Fentaza.Framework
{
	/// <summary>Asks for the server's UTC time; the callback gets null when it is unknown.</summary>
	public class GetUTCTimeSignal : Signal<Action<DateTime?>> { }

	public class StartSessionSignal : Signal { }
	public class EndSessionSignal : Signal { }

	/// <summary>Payload: item id, gifting type.</summary>
	public class GiveItemsSignal : Signal<string, TTGiftingType> { }
	public class AskForItemsSignal : Signal<string, TTGiftingType> { }

	public class SendInviteSignal : Signal { }
	public class SendInviteCompletedSignal : Signal { }

	/// <summary>Payload: message.</summary>
	public class SocialPostSignal : Signal<string> { }
	public class SocialPostScreenshotSignal : Signal<string> { }
	public class SocialPostImageSignal : Signal<TTShareImageURLModel> { }
	/// <summary>Payload: image, message.</summary>
	public class SocialPostImageTextureSignal : Signal<Texture2D, string> { }

	/// <summary>Payload: whether the post succeeded.</summary>
	public class SocialPostCompletedSignal : Signal<bool> { }
	public class SocialPostScreenshotCompletedSignal : Signal<bool> { }
	public class SocialPostImageCompletedSignal : Signal<bool> { }

	public class ForceAppCrashSignal : Signal { }
	public class ShowFeedbackFormSignal : Signal { }
}
