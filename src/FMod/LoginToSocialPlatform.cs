/*
 * Signs the local user into the Unity Social API after activating Google Play Games as its
 * platform. Static flags make activation happen only once and stop a second Authenticate call
 * while one is pending. OnUserAuthenticated is raised only when sign-in succeeds; a failure simply
 * clears the pending flag, so a later call can try again.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace FMod
{
	public class LoginToSocialPlatform : MonoBehaviour
	{
		static bool authenticating;

		public static event System.Action OnUserAuthenticated;

		public void Awake()
		{
			TryAuthenticate();
		}

		static bool initedGooglePlayGameService;
		public static void TryAuthenticate()
		{
			TryInitGooglePlayGameService();

			if (authenticating)
			{
				return;
			}

			if (!Social.localUser.authenticated)
			{
				authenticating = true;
				// The flag is cleared in the callback for both outcomes, so a failed attempt can
				// be retried.
				Social.localUser.Authenticate(success =>
				{
					authenticating = false;
					if (success)
					{
						if (OnUserAuthenticated != null)
						{
							OnUserAuthenticated();
						}
					}
				});
			}
		}

		static void TryInitGooglePlayGameService()
		{
			if (initedGooglePlayGameService)
			{
				return;
			}

			PlayGamesPlatform.InitializeInstance(new PlayGamesClientConfiguration.Builder().Build());
			PlayGamesPlatform.DebugLogEnabled = false;
			PlayGamesPlatform.Activate();

			initedGooglePlayGameService = true;
		}

		static void TrySetLastKnownPlayerName()
		{
			// only set name if user doesnt log in facebook, because fb name is the priority
			if (PlayerPrefs.GetInt(LogInToGetSocial.LoggedInFacebookKey, 0) == 0)
			{
				Entry.Instance.playerDataObject.Data.LastKnownPlayerName = Social.localUser.userName;
			}
		}
	}
}
