/*
 * Shows the daily reward button only while the tracker reports an uncollected reward. If the
 * status is still unavailable at Awake, the button waits for OnAvailable. Each handler
 * unsubscribes itself after firing once, and OnDestroy removes any subscription that is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardButton : MonoBehaviour
{
    [SerializeField] GameObject button;

    public void Awake()
    {
        switch (DailyRewardTracker.Status)
        {
            case DailyRewardStatus.NotCollected:
                button.gameObject.SetActiveExtend(true);
                break;
            case DailyRewardStatus.Unvailable:
                button.gameObject.SetActive(false);
                // Only this case subscribes to OnAvailable, because here the tracker may become
                // ready later.
                DailyRewardTracker.OnAvailable += DailyRewardTracker_OnAvailable;
                break;
            case DailyRewardStatus.Collected:
                button.gameObject.SetActive(false);
                break;
            default:
                button.gameObject.SetActive(false);
                break;
        }

        DailyRewardTracker.OnCollected += DailyRewardTracker_OnCollected;
    }

    public void OnDestroy()
    {
        DailyRewardTracker.OnAvailable -= DailyRewardTracker_OnAvailable;
        DailyRewardTracker.OnCollected -= DailyRewardTracker_OnCollected;
    }

    private void DailyRewardTracker_OnCollected()
    {
        DailyRewardTracker.OnCollected -= DailyRewardTracker_OnCollected;
        button.gameObject.SetActive(false);
    }

    private void DailyRewardTracker_OnAvailable()
    {
        DailyRewardTracker.OnAvailable -= DailyRewardTracker_OnAvailable;
        // The tracker sets NotCollected before raising OnAvailable, so this normally shows the
        // button; the check still hides it for any other status.
        button.gameObject.SetActive(DailyRewardTracker.Status == DailyRewardStatus.NotCollected);
    }
}
