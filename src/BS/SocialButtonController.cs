/*
 * Runs the social button's Facebook flow. A tap while logged in opens the community channels popup
 * and loads the Facebook profile, while a tap while logged out first asks the player to log in. A
 * successful login stores a flag, starts GetSocial if needed, raises OnLoggedIntoFacebook and
 * grants AdCoins. With showFeedPopupAfterDone, the community popup follows the reward popup or a
 * failed login. Loading the profile links the Facebook token to the GetSocial user and copies the
 * picture and name to it, and also stores the name in player data.
 */
using UnityEngine;
using System;
using Facebook.Unity;
using GetSocialSdk.Core;

namespace BS
{
	public class SocialButtonController : MonoBehaviour
	{
		const int AdCoinsRewardForLoggingIntoFacebook = 5;

		static bool isLoggingInFacebook;
		static bool loadedFaceboolProfile;

		public static event Action OnLoggedIntoFacebook;

		public void HandleTap()
        {
            // Taps during a login request are ignored until its callback clears the flag, whatever
            // the outcome.
            if (isLoggingInFacebook) {
                return;
            }

			MyAnalytics.LogTapOnSocialButton();
			if (IsLoggedIntoFacebook())
			{
				ShowCommunityChannels();
				TryLoadFacebookProfile();
            }
			else
			{
				Entry.Instance.askLoginFacebookPopupController.Show(
					onAccept: () => TryLoginToFacebook(true), 
					onDeny: ShowCommunityChannels
				);
			}
		}

		static bool IsLoggedIntoFacebook()
		{
			return FB.IsLoggedIn;
		}

        static void ShowCommunityChannels() {
			if (InitGetSocial.IsInited == false)
			{
                // This method is subscribed to run again after initialisation, so the popup opens
                // then instead of now.
                InitGetSocial.OnInitedGetSocialOnce += ShowCommunityChannels;
                InitGetSocial.TryInitGetSocial(false);
			}
			else
			{
				Entry.Instance.popupManager.TryShowPopup(Entry.Instance.communityChannelsPopup);
			}
        }

		public static void TryLoginToFacebook(bool showFeedPopupAfterDone)
		{
			isLoggingInFacebook = true;
            FB.LogInWithReadPermissions(null, result =>
            {
                if (IsFbAPISuccess(result))
                {
                    OnSucceededLoggingInFacebook();
                    OnLoggedIntoFacebook?.Invoke();
					// The cast on the close callback lets the conditional choose between a method
					// group and null.
					Entry.Instance.rewardAdCoinPopup.Show(
						AdCoinsRewardForLoggingIntoFacebook, 
						"You've been rewarded AdCoins for login with Facebook", 
						closeCallback: showFeedPopupAfterDone ? (Action)ShowCommunityChannels : null
					);
                }
				else if (showFeedPopupAfterDone)
				{
			        ShowCommunityChannels();
				}

                isLoggingInFacebook = false;
            });
        }

		static void OnSucceededLoggingInFacebook()
		{
			PlayerPrefs.SetInt(LogInToGetSocial.LoggedInFacebookKey, 1);

			if (InitGetSocial.IsInited == false)
			{
				InitGetSocial.OnInitedGetSocial += TryLoadFacebookProfile;
				InitGetSocial.TryInitGetSocial(false);
				UnlockGetSocial.Unlocked = true;
			}
			else
			{
				TryLoadFacebookProfile();
			}
		}

		static void TryLoadFacebookProfile()
		{
			if (loadedFaceboolProfile)
			{
				return;
            }
            AddFacebookIdentityToGetSocial();
            LoadFacebookInfo();
            // Set as soon as the requests start, not on their success, so a failed load is not
            // retried while this static flag stays set.
            loadedFaceboolProfile = true;
        }

		static void AddFacebookIdentityToGetSocial()
		{
			GetSocial.User.AddAuthIdentity(AuthIdentity.CreateFacebookIdentity(AccessToken.CurrentAccessToken.TokenString), () => 
			{
				
			}, (error) => 
			{
				
			}, (conflict) => 
			{
				
			});
		}

		static void LoadFacebookInfo()
		{
			LoadFacebookProfilePicture();
			LoadFacebookUserName();
		}

		static void LoadFacebookProfilePicture()
		{
			FB.API("me/picture?type=large", HttpMethod.GET, result => 
			{
				if (IsFbAPISuccess(result))
				{
					GetSocial.User.SetAvatar(result.Texture, () => 
					{
                            
					}, (error) => 
                    {
							
					});
				}
			});
		}

		static void LoadFacebookUserName()
		{
			FB.API("me?fields=name", HttpMethod.GET, result => 
			{
				if (IsFbAPISuccess(result))
				{
					var userName = result.ResultDictionary["name"] as string;
					GetSocial.User.SetDisplayName(userName, () => 
					{
                            
					}, (error) => 
                    {
							
					});

					Entry.Instance.playerDataObject.Data.LastKnownPlayerName = userName;
				}
			});
		}

		static bool IsFbAPISuccess(IResult result)
        {
            // Success means the request was not cancelled and its error string is null or empty.
            return result.Cancelled == false && string.IsNullOrEmpty(result.Error);
        }
    }
}
