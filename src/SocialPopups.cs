/*
 * Opens GetSocial UI views, either an activity's details or a channel feed. IsShowingAnyPopup
 * holds the value that Show returned until the view's close callback clears it. Actions from both
 * views go to SocialActionHandler. UiActionListener rate-limits posting: an activity or comment
 * goes ahead only if a sliding 30-second window still has room, with 1 activity or 3 comments
 * allowed. Otherwise an alert is shown and the pending action is dropped. The timestamp lists are
 * static and use Time.time, so the limits are shared by all instances.
 */
using System;
using System.Collections.Generic;
using EasyMobile;
using GetSocialSdk.Core;
using GetSocialSdk.Ui;
using UnityEngine;
using UnityEngine.Serialization;

public class SocialPopups : MonoBehaviour
{
    private static List<float> commentTimestamps = new List<float>();
    private static List<float> activitiesTimestamps = new List<float>();
    private const float TimeFrameDuration = 30f;
    private const int MaxCommentsPerTimeFrame = 3;
    private const int MaxActivitiesPerTimeFrame = 1;
    public bool IsShowingAnyPopup { get; private set; }

    public void ShowChanelGeneral()
    {
        // Opens a feed by a fixed channel id with a fixed title.
        ShowChanelPopup("Chanel-General", "Community");
    }

    public void ShowActivityPost(ActivityPost activityPost)
    {
        IsShowingAnyPopup = GetSocialUi.CreateActivityDetailsView(activityPost.Id)
            .SetActionListener(action =>
            {
                SocialActionHandler.Handle(action, null);
                // Every action is forwarded to the handler, and the listener returns true to the
                // SDK.
                return true;
            })
            .SetUiActionListener(UiActionListener)
            .SetViewStateCallbacks(() => { }, () =>
            {
                IsShowingAnyPopup = false;
            })
            .Show();
    }
    
    public void ShowChanelPopup(string chanelId, string title)
    {
        IsShowingAnyPopup = GetSocialUi.CreateActivityFeedView(chanelId)
            .SetWindowTitle(title)
            .SetUiActionListener(UiActionListener)
            .SetActionListener(action =>
            {
                SocialActionHandler.Handle(action, null);
                return true;
            })
            .SetViewStateCallbacks(() => { }, () =>
            {
                IsShowingAnyPopup = false;
            })
            .Show();
    }

    public static void UiActionListener(UiAction action, Action pendingAction)
    {
        switch (action)
        {
            case UiAction.PostActivity:
                // A blocked post never invokes pendingAction, so the SDK action does not run.
                if (ShouldPostActivity())
                {
                    InitGetSocial.AutoInitNextTime = true;
                    pendingAction?.Invoke();
                }

                break;
            case UiAction.PostComment:
                if (ShouldPostComment())
                {
                    InitGetSocial.AutoInitNextTime = true;
                    pendingAction?.Invoke();
                }

                break;
            default:
                // UI actions other than posting pass through unchanged.
                pendingAction?.Invoke();
                break;
        }
    }

    public static bool ShouldPostComment()
    {
        return ShouldPost(commentTimestamps, MaxCommentsPerTimeFrame, true);
    }

    public static bool ShouldPostActivity()
    {
        return ShouldPost(activitiesTimestamps, MaxActivitiesPerTimeFrame, true);
    }
    
    /// <summary>
    /// Trace with comments at t=0, 10 and 20: at t=25 the count is 3, which is at least 3, so the
    /// post is blocked; at t=31 the t=0 entry is pruned and the post is allowed. An entry exactly
    /// 30 seconds old still counts.
    /// </summary>
    private static bool ShouldPost(List<float> timestamps, int maxPostsPerTimeFrame, bool showAlert = false)
    {
        UpdateTimestamps(timestamps);

        if (timestamps.Count >= maxPostsPerTimeFrame)
        {
            Debug.Log("SocialPopups: Post blocked");
            if (showAlert)
            {
                ShowAlert();
            }

            return false;
        }

        // Only allowed posts are recorded, so blocked attempts do not extend the wait.
        timestamps.Add(Time.time);
        return true;
    }

    private static void UpdateTimestamps(List<float> timestamps)
    {
        // Iterating backwards keeps RemoveAt from skipping the next element.
        for (var i = timestamps.Count - 1; i >= 0; i--)
        {
            if (Time.time - timestamps[i] > TimeFrameDuration)
            {
                timestamps.RemoveAt(i);
            }
        }
    }
    
    private static void ShowAlert()
    {
        NativeUI.Alert("Activity limited",
            "Please wait for about minute and try again");
    }
}
