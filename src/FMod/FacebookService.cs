/*
 * Keeps one persistent Facebook session object that initializes the SDK and tracks the logged-in
 * player's id, name and avatar URL, mirrored in PlayerPrefs. Awake keeps the first instance, loads
 * the cached values and initializes Facebook. OnFacebookInited then raises OnInited, after
 * fetching player info first if a session already exists. Every login path ends in GetPlayerInfo.
 * It queries me?fields=id,name, saves the cache, starts the avatar download, runs the caller's
 * callback and raises OnLoggedIn once. The avatar texture is kept in the FacebookAvatars cache
 * under PlayerId, and PlayerAvatar reads it from there.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using Facebook.Unity;

namespace FMod
{
	public class FacebookService : MonoBehaviour
	{
		const string FacebookServicePlayerIdKey = "FacebookServicePlayerId";
		const string FacebookServicePlayerNameKey = "FacebookServicePlayerName";
		const string FacebookServicePlayerAvatarUrlKey = "FacebookServicePlayerAvatarUrl";

		public static FacebookService Instance { get; private set; }

		[Header("Login setting")]
		[SerializeField]
		[FormerlySerializedAs("permissions")]
		List<string> readPermissions = new List<string>();
		[SerializeField]
		List<string> publishPermissions = new List<string>();

		public static event System.Action OnInited;
		public static event System.Action OnLoggedIn;

		/// <summary>
		/// Keeps OnLoggedIn to a single raise per instance, however many times GetPlayerInfo
		/// completes.
		/// </summary>
		bool calledLoggedInEvent;

		string playerName;
		public string PlayerName {
			get => playerName;
			// Also refreshes the escaped copy and sets hasName. LoadCache assigns this on every
			// start, so hasName stays unset when nothing was cached.
			private set {
				playerName = value;
				PlayerNameEncoded = WWW.EscapeURL(value);
				hasName = value != null;
			}
		}
		public string PlayerNameEncoded { get; private set; }
		public string PlayerId { get; private set; }
		public string PlayerAvatarUrl { get; private set; }
		public Texture2D PlayerAvatar {
			get {
				// Checked first because GetAvatar throws for an id that has no cached texture.
				if (FacebookAvatars.HasAvatar(PlayerId))
				{
					return FacebookAvatars.GetAvatar(PlayerId);
				}
				return null;
			}
		}
		public bool IsLoggedIn => FB.IsLoggedIn;
		public bool HasPublishPermission => AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions");
		public bool IsInited => FB.IsInitialized;

		public void Awake()
		{
			// A duplicate is destroyed before it can call FB.Init, so the SDK is initialized from
			// only one object.
			if (Instance == null)
			{
				Instance = this;
				LoadCache();
				DontDestroyOnLoad(gameObject);

				if (!FB.IsInitialized)
				{
					FB.Init(() =>
					{
						OnFacebookInited();
					});
				}
				else
				{
					OnFacebookInited();
				}
			}
			else
			{
				DestroyImmediate(gameObject);
			}
		}

		void OnFacebookInited()
		{
			Debug.Log("Facebook inited");

			if (FB.IsLoggedIn)
			{
				// Passes the delegate OnInited holds at this moment, so a handler subscribed while
				// the request is pending is not called.
				GetPlayerInfo(OnInited);
			}
			else
			{
				if (OnInited != null)
				{
					OnInited();
				}
			}
		}

		/// <summary>
		/// Set by the PlayerName setter. A name restored from PlayerPrefs makes it true at startup,
		/// so DoActionAfterLogin then runs the action without a new request.
		/// </summary>
		bool hasName;
		public void DoActionAfterLogin(System.Action action)
		{
			if (action == null)
			{
				throw new System.NullReferenceException();
			}

			if (FB.IsLoggedIn)
			{
				if (hasName)
				{
					action();
				}
				else
				{
					GetPlayerInfo(action);
				}
			}
			else
			{
				// The action runs after the login attempt even if the user cancels, so it must
				// check IsLoggedIn itself.
				LogInWithReadPermissions(action);
			}
		}

		void LogInWithReadPermissions(System.Action callback)
		{
			FB.LogInWithReadPermissions(readPermissions, rs =>
			{
				if (FB.IsLoggedIn)
				{
					GetPlayerInfo(callback);
				}
				else
				{
					if (callback != null)
					{
						callback();
					}
				}
			});
		}

		public void LogInWithPublishPermissions(System.Action callback)
		{
			FB.LogInWithPublishPermissions(publishPermissions, rs =>
			{
				if (FB.IsLoggedIn)
				{
					GetPlayerInfo(callback);
				}
				else
				{
					if (callback != null)
					{
						callback();
					}
				}
			});
		}


		void GetPlayerInfo(System.Action callback)
		{
			// The callback and OnLoggedIn run whether the request succeeds or fails; only the
			// stored player data depends on success.
			FB.API("me?fields=id,name", Facebook.Unity.HttpMethod.GET, rs =>
			{
				var error = rs.Error;
				if (error == null || error == "")
				{
					var nick = rs.ResultDictionary["name"] as string;
					var playerId = rs.ResultDictionary["id"] as string;
					PlayerName = nick;
					PlayerId = playerId;

					// Must follow the PlayerId assignment, because the picture request is built
					// from PlayerId.
					LoadPlayerAvatar();

					// At this point PlayerAvatarUrl may still hold the previous value;
					// LoadPlayerAvatar saves again once the new URL arrives.
					SaveCache();
				}

				if (callback != null)
				{
					callback();
				}

				if (!calledLoggedInEvent)
				{
					calledLoggedInEvent = true;
					if (OnLoggedIn != null)
					{
						OnLoggedIn();
					}
				}
			}, new Dictionary<string, string>());
		}

		void SaveCache()
		{
			PlayerPrefs.SetString(FacebookServicePlayerIdKey, PlayerId);
			PlayerPrefs.SetString(FacebookServicePlayerNameKey, PlayerName);
			PlayerPrefs.SetString(FacebookServicePlayerAvatarUrlKey, PlayerAvatarUrl);
			PlayerPrefs.Save();
		}

		void LoadCache()
		{
			// A null default leaves each property null when nothing was saved before.
			PlayerId = PlayerPrefs.GetString(FacebookServicePlayerIdKey, null);
			PlayerName = PlayerPrefs.GetString(FacebookServicePlayerNameKey, null);
			PlayerAvatarUrl = PlayerPrefs.GetString(FacebookServicePlayerAvatarUrlKey, null);
		}

		void LoadPlayerAvatar()
		{
			FB.API($"{PlayerId}/picture?width=200&height=200&square&redirect=0", Facebook.Unity.HttpMethod.GET, rs =>
			{
				var error = rs.Error;
				if (error == null || error == "")
				{
					// StartCoroutine needs an active component; if disabled, the URL is neither
					// stored nor downloaded.
					if (isActiveAndEnabled)
					{
						var avatarData = JsonUtility.FromJson<FacebookAvatars.AvatarDataWrapper>(rs.RawResult);
						var avatarUrl = avatarData.data.url;

						PlayerAvatarUrl = avatarUrl;
						SaveCache();
						StartCoroutine(LoadPlayerAvatarFromUrl(PlayerAvatarUrl, PlayerId));
					}
				}
			});
		}

		IEnumerator LoadPlayerAvatarFromUrl(string url, string id)
		{
			var www = new WWW(url);
			yield return www;

			var error = www.error;
			if (error == null || error == "")
			{
				// Stores under the current PlayerId, not the id parameter.
				FacebookAvatars.SetAvatar(PlayerId, www.texture);
			}
			www.Dispose();
		}
	}
}
