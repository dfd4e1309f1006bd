/*
 * Opens the platform's native leaderboard or achievement screen. When the user is not signed in, a
 * tap starts authentication instead, and the screen opens only on a later tap.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.Events;

namespace FMod
{
	public class SocialUILauncher : MonoBehaviour
	{
		[SerializeField] MString leaderboardId;
		[SerializeField] UnityEvent openStandaloneLeaderboardDelegate = new UnityEvent();

		public void LaunchLeaderboardUI()
		{
			if (Social.localUser.authenticated)
			{
				Social.ShowLeaderboardUI();
				
				// Logged only when the leaderboard UI is actually shown.
				Analytics.LogEvent("ShowLeaderboardUI");
			}
			else
			{
				LoginToSocialPlatform.TryAuthenticate();
			}
		}

		public void LaunchAllLeaderboardUI()
		{
			//Show all leaderboard via native api
			Social.ShowLeaderboardUI();
		}

		public void LaunchAchievementUI()
		{
			if (Social.localUser.authenticated)
			{
				Social.ShowAchievementsUI();
			}
			else
			{
				LoginToSocialPlatform.TryAuthenticate();
			}
		}
	}
}
