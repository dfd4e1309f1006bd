/*
 * Test buttons that build sample sharable content with random values and pass each one to
 * SharableCenter. The integer Random.Range excludes its max, so wheel values run 50 to 199, hats 1
 * to 19, and the special stickman value is 1 or 2.
 */
using UnityEngine;

public class Test_AddSharableContent : MonoBehaviour {

    public void WonLuckyWheel () {
        var sharable = Entry.Instance.sharableContentBuilder.WonLuckyWheel (Random.Range (50, 200), 500000);
        SharableCenter.TryAddSharableContent (sharable);
    }

    public void CollectedHat () {
        var sharable = Entry.Instance.sharableContentBuilder.CollectedHat (Random.Range (1, 20));
        SharableCenter.TryAddSharableContent (sharable);
    }

    public void BeatSpecialStickman () {
        var sharable = Entry.Instance.sharableContentBuilder.BeatSpecialStickman (Random.Range (1, 3), Entry.Instance.stickmanMan.CurrentMaxHealth);
        SharableCenter.TryAddSharableContent (sharable);
    }
}
