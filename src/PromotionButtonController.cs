using System;
using UnityEngine;

/// <summary>
/// Shows the promotion button only while the stored promotion state is NotTaken. The state is read
/// in Awake, and the component listens for state changes only in the NotTaken case. It stops
/// listening once the promotion is taken, since the button then stays hidden. Any state outside the
/// three known values throws.
/// </summary>
public class PromotionButtonController : MonoBehaviour
{
    [SerializeField] GameObject button = null;

    public void Awake()
    {
        switch (PromotionManager.State)
        {
            case PromotionManager.PromotionState.NoPromotion:
                button.gameObject.SetActiveExtend(false);
                break;
            case PromotionManager.PromotionState.Taken:
                button.gameObject.SetActiveExtend(false);
                break;
            case PromotionManager.PromotionState.NotTaken:
                button.gameObject.SetActiveExtend(true);
                // Subscribing only here means a promotion that is absent or already taken at start
                // is never watched.
                PromotionManager.OnPromotionStateChanged += PromotionManager_OnPromotionStateChanged;
                break;
            default:
                throw new NotImplementedException();
        }
    }

    public void OnDestroy()
    {
        // Removing a handler that was never added, or was already removed, has no effect, so this
        // runs in every case.
        PromotionManager.OnPromotionStateChanged -= PromotionManager_OnPromotionStateChanged;
    }

    private void PromotionManager_OnPromotionStateChanged()
    {
        switch (PromotionManager.State)
        {
            case PromotionManager.PromotionState.NoPromotion:
                button.gameObject.SetActiveExtend(false);
                break;
            case PromotionManager.PromotionState.Taken:
                button.gameObject.SetActiveExtend(false);
                // Taken ends the listening.
                PromotionManager.OnPromotionStateChanged -= PromotionManager_OnPromotionStateChanged;
                break;
            case PromotionManager.PromotionState.NotTaken:
                button.gameObject.SetActiveExtend(true);
                break;
            default:
                throw new NotImplementedException();
        }
    }
}
