/*
 * Test actions for the GetSocial SDK. One opens the global activity feed with social action
 * handling. Another posts text with a button and a video to the global feed. A third posts an
 * image and then opens the post's details view. Success and failure are logged.
 */
using GetSocialSdk.Core;
using GetSocialSdk.Ui;
using UnityEngine;

public class TestGetSocial : MonoBehaviour {
	public void OpenGlobalFeed () {
		var isShown = GetSocialUi
			.CreateGlobalActivityFeedView ()
			.SetUiActionListener (SocialPopups.UiActionListener)
			.SetActionListener (action => {
                // Each action from the feed is passed to SocialActionHandler with null as the
                // second argument. Returning true reports the action as handled.
                SocialActionHandler.Handle (action, null);
				return true;
			})
			.Show ();
		Debug.Log ("Get Social Activities UI was shown: " + isShown);
	}

	public void PostToGlobal_Video () {

		var buttonTitle = "Get extra life!";
		var buttonAction = GetSocialAction.CreateBuilder ("get-extra-life").Build ();

		GetSocial.PostActivityToGlobalFeed (new ActivityPostContent.Builder ()
			.WithText ("Hello, this is my first post!")
			.WithButton (buttonTitle, buttonAction)
			.WithMediaAttachment (MediaAttachment.VideoUrl ("https://www.youtube.com/watch?v=uBSrP7ub6VA"))
			.Build (),
			(post) => {
				Debug.Log ("Your activity was successfully posted!");
			},
			(error) => {
				Debug.LogWarning ("Failed to post activity, error: " + error.Message);
			});
	}

	public void PostImageUrl () {

		var image = "https://media.example/media/Icon_5.png";

		var activity = new ActivityPostContent.Builder ()
			.WithText ("Check check")
			.WithMediaAttachment (MediaAttachment.ImageUrl (image))
			.Build ();

		GetSocial.PostActivityToFeed ("g-global", activity, (post) => {
			// After a successful post, the details view for the new post is opened using its Id.
			GetSocialUi.CreateActivityDetailsView (post.Id).Show ();
			Debug.Log ("Your activity was successfully posted!");
		},
		(error) => {
			Debug.LogWarning ("Failed to post activity, error: " + error.Message);
		});
	}
}
