/*
 * Links the GetSocial user to the platform's local user once the SDK is ready. Start waits for the
 * SDK's initialized event if needed. If the local user is not yet authenticated, it waits for the
 * login event. It then adds a custom identity from the local user id and, unless the stored login
 * preference is nonzero, copies the user name and an avatar. OnDestroy removes both subscriptions
 * so no callback reaches a destroyed component.
 */
using GetSocialSdk.Core;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class LogInToGetSocial : MonoBehaviour
{
    private void Start()
    {
        if (!InitGetSocial.IsInited)
        {
            InitGetSocial.OnInitedGetSocial += LogginUsingUnityLocaluser;
        }
        else
        {
            LogginUsingUnityLocaluser();
        }
    }

    private void OnDestroy()
    {
        InitGetSocial.OnInitedGetSocial -= LogginUsingUnityLocaluser;
        FMod.LoginToSocialPlatform.OnUserAuthenticated -= LoginToSocialPlatform_OnUserAuthenticated;
    }

    public const string ProviderUnityLocalUser = "UnityLocalUser";
    public const string UnityLocalUserToken = "dumb";
    public const string LoggedInFacebookKey = "LoggedInFacebookKey";
    private void LogginUsingUnityLocaluser()
    {
        if (Social.localUser.authenticated)
        {
            AddIdentityUsingUnityLocalUser();
            SetUserDisplayUsingUnityLocalUser();
        }
        else
        {
            FMod.LoginToSocialPlatform.OnUserAuthenticated += LoginToSocialPlatform_OnUserAuthenticated;
        }
    }

    private void LoginToSocialPlatform_OnUserAuthenticated()
    {
        // It unsubscribes first, so the identity and profile are set only once per component.
        FMod.LoginToSocialPlatform.OnUserAuthenticated -= LoginToSocialPlatform_OnUserAuthenticated;

        AddIdentityUsingUnityLocalUser();
        SetUserDisplayUsingUnityLocalUser();
    }

    private void AddIdentityUsingUnityLocalUser()
    {
        // Every result callback is empty, so success, errors and conflicts with an existing user
        // are all ignored.
        GetSocial.User.AddAuthIdentity(AuthIdentity.CreateCustomIdentity(
            ProviderUnityLocalUser,
            Social.localUser.id,
            UnityLocalUserToken
            ),
            () =>
            {
            },
            getSocialError =>
            {
            },
            conflictUser =>
            {
            });
    }
    private void SetUserDisplayUsingUnityLocalUser()
    {
        // A missing key reads as 0, so profile data is copied unless the preference holds another
        // value.
        if (PlayerPrefs.GetInt(LoggedInFacebookKey, 0) == 0)
        {
            GetSocial.User.SetDisplayName(Social.localUser.userName,() =>
            {
            },
            getSocialError =>
            {
            });

            SetAvatar();
        }
    }

    private void SetAvatar()
    {
        // Without a platform image, the avatar is a URL generated from the local user id.
        if (Social.localUser.image == null)
        {
            GetSocial.User.SetAvatarUrl(
                $"https://robohash.org/{Social.localUser.id}?set=set3",
                () =>
                {
                },
                getSocialError =>
                {
                });
            Debug.Log("Set avatar: robo hash");
        }
        else
        {
            GetSocial.User.SetAvatar(Social.localUser.image,
                () =>
                {
                },
                getSocialError =>
                {
                });
            Debug.Log("Set avatar: local user");
        }
    }
}
