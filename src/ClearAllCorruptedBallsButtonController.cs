/*
 * Shows a clear-all button while any ball is corrupted and a rewarded ad is available. After the
 * ad, every corrupted ball is uncorrupted and the event is logged.
 */
using UnityEngine;
using FMod;

public class ClearAllCorruptedBallsButtonController : MonoBehaviour
{
    [SerializeField]
    private GameObject theButton;

    private BallsCorruptionManager ballsCorruptionManager;

    public void Awake()
    {
        ballsCorruptionManager = Entry.Instance.ballsCorruptionManager;
    }

    public void Update()
    {
        UpdateTheButtonVisibility();
    }

    public void OnTapTheButton()
    {
        // ClearAllCorruption is passed as the ad callback, so the clearing runs only through that
        // callback.
        RewardedAds.ShowQuick(ClearAllCorruption);
    }

    public void ClearAllCorruption()
    {
        PlayerData playerData = Entry.Instance.playerDataObject.Data;
        int ballsCount = playerData.BallsCount;
        for (int i = 0; i < ballsCount; i++)
        {
            if (playerData.IsBallCorrupted(i))
            {
                playerData.UncorruptBall(i);
            }
        }

        MyAnalytics.LogClearAllCorruption();
    }

    public void UpdateTheButtonVisibility()
    {
        // The non-short-circuit & reads RewardedAds.IsAvailable every frame, even when no ball is
        // corrupted.
        bool theButtonVisibility = ballsCorruptionManager.CorruptedBallsCount > 0 & RewardedAds.IsAvailable;
        theButton.SetActiveExtend(theButtonVisibility);
    }
}
