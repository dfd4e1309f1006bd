/*
 * Shows Facebook profile pictures and posts Facebook scores. FacebookAvatars puts a picture into
 * its RawImage. A cached texture is shown at once; otherwise the default texture is shown while
 * the picture is loaded. Loading takes two steps: a Graph API request returns the picture URL,
 * then a coroutine downloads the image and stores it. The cache is static and keyed by user id, so
 * every instance and FacebookService share it through SetAvatar, GetAvatar and HasAvatar.
 * FacebookLeaderboardScoreReporter posts a score to me/scores only when the player is logged in
 * and holds publish_actions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

namespace FMod
{
	[RequireComponent(typeof(RawImage))]
	public class FacebookAvatars : MonoBehaviour {
		/// <summary>
		/// Lives for the whole app session, keyed by Facebook user id; entries are never removed.
		/// </summary>
		static Dictionary<string, Texture2D> cachedTextures = new Dictionary<string, Texture2D>();

		[SerializeField] Texture2D defaultTexture;

		RawImage rawImage;

		public RawImage RawImage {
			get {
				if (rawImage == null)
				{
					rawImage = GetComponent<RawImage>();
				}
				return rawImage;
			}
			set { rawImage = value; }
		}

		[System.Serializable]
		public class AvatarData
		{
			public bool is_silhouette;
			public string url;
		}

		[System.Serializable]
		public class AvatarDataWrapper
		{
			public AvatarData data;
		}

		[SerializeField] string userId;

		public void SetUserId(string id)
		{
			if (cachedTextures.TryGetValue(id, out Texture2D cached))
			{
				RawImage.texture = cached;
				return;
			}

			RawImage.texture = defaultTexture;

			// redirect=0 makes the Graph API answer with JSON describing the picture instead of
			// the image bytes; AvatarDataWrapper mirrors that JSON.
			FB.API($"{id}/picture?width=100&height=100&redirect=0", Facebook.Unity.HttpMethod.GET, rs =>
			{
				var error = rs.Error;
				if (error == null || error == "")
				{
					// StartCoroutine needs an active component, so a response that arrives after
					// the object was disabled is dropped and nothing is cached.
					if (isActiveAndEnabled)
					{
						var avatarData = JsonUtility.FromJson<AvatarDataWrapper>(rs.RawResult);
						var avatarUrl = avatarData.data.url;
						StartCoroutine(LoadImageFromUrl(avatarUrl, id));
					}
				}
			});
		}

		[ContextMenu("SetUserId")]
		public void SetUserId()
		{
			SetUserId(userId);
		}

		IEnumerator LoadImageFromUrl(string url, string id)
		{
			var www = new WWW(url);

			yield return www;

			var error = www.error;
			if (error == null || error == "")
			{
				// The size here is only a starting point; LoadImageIntoTexture resizes the texture
				// to the downloaded image.
				var texture = new Texture2D((int)RawImage.rectTransform.sizeDelta.x, (int)RawImage.rectTransform.sizeDelta.y);

				try
				{
					www.LoadImageIntoTexture(texture);

					RawImage.texture = texture;

					cachedTextures[id] = texture;
				}
				catch (System.Exception ex)
				{
					Debug.LogException(ex);
				}
			}
			www.Dispose();
		}

		public static void SetAvatar(string userId, Texture2D avatar)
		{
			cachedTextures[userId] = avatar;
		}

		public static Texture2D GetAvatar(string userId)
		{
			// Throws KeyNotFoundException for an unknown id, so call HasAvatar first.
			return cachedTextures[userId];
		}

		public static bool HasAvatar(string userId)
		{
			return cachedTextures.ContainsKey(userId);
		}
	}

	public static class FacebookLeaderboardScoreReporter
	{
		public static void ReportHighScore(int highScore, System.Action finishCallback = null)
		{
			// When not logged in it returns without calling finishCallback. When the permission is
			// missing, the callback still runs and the post is skipped.
			if (!FB.IsLoggedIn)
			{
				return;
			}

			if (!AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
			{
				if (finishCallback != null)
				{
					finishCallback();
				}
				return;
			}

			DoReport(highScore, finishCallback);
		}

		static void DoReport(int highScore, System.Action finishCallback = null)
		{
			var dict = new Dictionary<string, string>();
			dict.Add("score", highScore.ToString());

			FB.API("me/scores", Facebook.Unity.HttpMethod.POST, (IGraphResult rs) =>
			{
				if (finishCallback != null)
				{
					finishCallback();
				}
			}, dict);
		}
	}
}
