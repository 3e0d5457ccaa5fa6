using System;
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;

namespace Fentaza.Framework
{
	/// <summary>
	/// Shows the image at a URL on this object's Image: the placeholder while it loads and when it
	/// fails, then the downloaded picture. Only the latest Load's answer is shown.
	/// </summary>
	public class UIImageLoader : MonoBehaviour
	{
		private int _loadCount;

		public void Load(string url)
		{
			Load(url, null);
		}

		public void Load(string url, Sprite placeholder)
		{
			Image image = GetComponent<Image>();
			int loadId = ++_loadCount;

			if (placeholder != null && image != null) {
				image.sprite = placeholder;
			}

			if (string.IsNullOrEmpty(url)) return;

			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return;

			new HTTPRequest(uri, (HTTPRequest request, HTTPResponse response) => {
				// A later Load, or a destroyed object, makes this answer stale.
				if (loadId != _loadCount || this == null) return;
				if (response == null || !response.IsSuccess) return;

				Texture2D texture = response.DataAsTexture2D;
				Image target = GetComponent<Image>();
				if (texture == null || target == null) return;

				target.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}).Send();
		}
	}
}
