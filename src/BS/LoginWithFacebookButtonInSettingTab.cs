/*
 * Shows the Facebook login button only while the SDK reports no login, and hides it once
 * SocialButtonController reports a successful login.
 */
using UnityEngine;
using Facebook.Unity;

namespace BS
{
	public class LoginWithFacebookButtonInSettingTab : MonoBehaviour
	{
		[SerializeField]
		GameObject button;

		public void OnEnable()
		{
			if (FB.IsLoggedIn)
			{
				this.button.SetActiveExtend(false);
				// Returning here skips the subscription; the unsubscribe in OnDisable is then a
				// no-op.
				return;
			}

			this.button.SetActiveExtend(true);
			SocialButtonController.OnLoggedIntoFacebook += SocialButtonController_OnLoggedIntoFacebook;
		}

		public void OnDisable()
		{
			SocialButtonController.OnLoggedIntoFacebook -= SocialButtonController_OnLoggedIntoFacebook;
		}

		public void OnTapped()
		{
			SocialButtonController.TryLoginToFacebook(false);
		}

		void SocialButtonController_OnLoggedIntoFacebook()
		{
			this.button.SetActiveExtend(false);
		}
	}
}
