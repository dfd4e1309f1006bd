/*
 * Fades a canvas group while the player taps. It dims when tapping starts, goes nearly hidden once
 * tapping is engaged, and returns to full visibility when tapping finishes. The three tapping
 * events only set a target alpha and raycast blocking. Update moves the real alpha toward that
 * target each frame, so every change animates instead of jumping.
 */
using UnityEngine;

public class HideOnTapController : MonoBehaviour
{
    const float DimAlpha = 0.8f;
    const float MaxAnimationDuration = 0.2f;
    const float HiddenAlpha = 0.1f;

    [SerializeField] CanvasGroup canvasGroup;

    float maxAlphaDelta; // Each second, canvas groups can change alpha it this amount.
    float currentTargetAlpha;

    public void Awake()
    {
        // With 0.2 seconds the rate is 5 alpha per second, so any change, at most 1 in size, takes
        // no more than 0.2 seconds.
        maxAlphaDelta = 1 / MaxAnimationDuration;
        SetNormalState();

        TapEngagementTracker.OnEngagedTapping += TapEngagementTracker_OnEngagedTapping;
        TapEngagementTracker.OnFinishedTapping += TapEngagementTracker_OnFinishedTapping;
        TapEngagementTracker.OnStartTapping += TapEngagementTracker_OnStartTapping;
    }

    public void OnDestroy()
    {
        TapEngagementTracker.OnEngagedTapping -= TapEngagementTracker_OnEngagedTapping;
        TapEngagementTracker.OnFinishedTapping -= TapEngagementTracker_OnFinishedTapping;
        TapEngagementTracker.OnStartTapping -= TapEngagementTracker_OnStartTapping;
    }

    void TapEngagementTracker_OnStartTapping()
    {
        SetDimState();
    }

    void TapEngagementTracker_OnFinishedTapping()
    {
        SetNormalState();
    }

    void TapEngagementTracker_OnEngagedTapping()
    {
        SetHiddenState();
    }

    public void Update()
    {
        // Unscaled time keeps the fade running even when the time scale is slowed or zero.
        canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, currentTargetAlpha, Time.unscaledDeltaTime * maxAlphaDelta);
    }

    [ContextMenu(nameof(SetHiddenState))]
    void SetHiddenState()
    {
        currentTargetAlpha = HiddenAlpha;
        // While hidden, the group stops catching raycasts, so taps pass through to what lies
        // beneath.
        canvasGroup.blocksRaycasts = false;
    }

    [ContextMenu(nameof(SetDimState))]
    void SetDimState()
    {
        currentTargetAlpha = DimAlpha;
        canvasGroup.blocksRaycasts = true;
    }

    [ContextMenu(nameof(SetNormalState))]
    void SetNormalState()
    {
        currentTargetAlpha = 1;
        canvasGroup.blocksRaycasts = true;
    }
}
