/*
 * A head whose pick weight is zero until minTimeToDrop seconds after a start time shared by all
 * heads, and also while full-screen ads show. Before the player's first hat drop it uses
 * firstHatDetachableWeight; after that it uses the normal weight.
 */
using UnityEngine;

public class StickmanDetachableHead : StickmanDetachable {
    [Header ("StickmanDetachableHead")]
    [SerializeField]
    private float firstHatDetachableWeight = 1;

    [SerializeField]
    private float minTimeToDrop = 60f;

    /// <summary>
    /// Static and negative until set, so the first head to wake or be weighed starts the clock for
    /// every head.
    /// </summary>
    private static float startTime = -99f;

    public StickmanDetachableHead () {}

    public override float Weight {
        get {
            // If the head is weighed before any Awake has run, the clock starts now and this pick
            // gets zero.
            if (startTime < 0)
            {
                startTime = Time.realtimeSinceStartup;
                return 0f;
            }

            if (Time.realtimeSinceStartup - startTime < this.minTimeToDrop)
                return 0f;

            if (Entry.Instance.showingFullAdsTracker.IsShowingFullAds)
                return 0;
            
            if (Entry.Instance.playerDataObject.Data.HatDropsCount is 0)
                return this.firstHatDetachableWeight;

            return this.detachableWeight;
        }
    }

    public void Awake () {
        if (startTime < 0) {
            startTime = Time.realtimeSinceStartup;
        }

    }
}
