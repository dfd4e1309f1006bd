/*
 * Keeps a button's look in step with rewarded-ad availability by invoking one of two Inspector
 * UnityEvents, once on enable and again every frame.
 */
using UnityEngine;
using UnityEngine.Events;

namespace FMod
{
    public class UnityRewardedAdsButton : MonoBehaviour
    {
        [SerializeField]
        private UnityEvent setAvailableState = new UnityEvent();
        [SerializeField]
        private UnityEvent setUnavailableState = new UnityEvent();


        private void OnEnable()
        {
            UpdateButtonState();
        }

        /// <summary>
        /// Runs every frame, so the matching event fires repeatedly even when availability has not
        /// changed; listeners must cope with repeated calls.
        /// </summary>
        private void Update()
        {
            UpdateButtonState();
        }

        private void UpdateButtonState()
        {
            if (RewardedAds.IsAvailable)
            {
                setAvailableState.Invoke();
            }
            else
            {
                setUnavailableState.Invoke();
            }
        }
    }
}
