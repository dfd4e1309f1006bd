/*
 * Holds the promotion state in a static field backed by PlayerPrefs. On the first read, the stored
 * value is loaded; on the first launch, it is derived from the launching deeplink, saved, and
 * logged if a promotion is found. Setting a different value saves it at once and raises
 * OnPromotionStateChanged, while setting the same value does nothing.
 */
using UnityEngine;

public class PromotionManager : MonoBehaviour
{
    public enum PromotionState
    {
        NoPromotion,
        Taken,
        NotTaken,
    }

    public static event System.Action OnPromotionStateChanged;
    public static PromotionState State
    {
        get
        {
            // Lazy load: the first read of State does the PlayerPrefs lookup.
            TryInit();
            return state;
        }

        set
        {
            if (state != value)
            {
                state = value;
                SavePromotionState(value);
                OnPromotionStateChanged?.Invoke();
            }
        }
    }

    private static void SavePromotionState(PromotionState value)
    {
        PlayerPrefs.SetInt(PromotionStateKey, (int)value);
        // Save writes the preferences to disk immediately instead of waiting for the app to quit.
        PlayerPrefs.Save();
    }

    private const string PromotionDeeplink = "fbYOUR_FACEBOOK_APP_ID://?campaign_id=";
    private const string PromotionStateKey = "PromotionState";

    private static PromotionState state;
    private static bool inited;

    private static void TryInit()
    {
        if (inited)
        {
            return;
        }

        if (PlayerPrefs.HasKey(PromotionStateKey))
        {
            // The state is stored as the enum's int value, so reordering the enum would change
            // what saved numbers mean.
            state = (PromotionState)PlayerPrefs.GetInt(PromotionStateKey);
        }
        else
        {
            state = GetPromotionStateForTheFirstTime();
            SavePromotionState(state);
            if (state == PromotionState.NotTaken)
            {
                MyAnalytics.LogPromotionFound();
            }
        }



        inited = true;
    }

    private static PromotionState GetPromotionStateForTheFirstTime()
    {
        // A case-insensitive search anywhere in the launching deeplink; no match means no
        // promotion.
        if (DeepLinkListener.LaunchingDeeplink.IndexOf(PromotionDeeplink, System.StringComparison.OrdinalIgnoreCase) < 0)
        {
            return PromotionState.NoPromotion;
        }

        return PromotionState.NotTaken;
    }
}
