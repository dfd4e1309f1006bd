/*
 * Just before a new stickman replaces the current one, records the outgoing stickman as sharable
 * content, but only if its info allows sharing and no reset is running.
 */
using UnityEngine;

public class AddStickmanToSharable : MonoBehaviour
{
    private void Start()
    {
        StickmanManager.OnBeforeNewStickmanBorn += StickmanManager_OnBeforeNewStickmanBorn;
    }

    private void OnDestroy()
    {
        StickmanManager.OnBeforeNewStickmanBorn -= StickmanManager_OnBeforeNewStickmanBorn;
    }

    private void StickmanManager_OnBeforeNewStickmanBorn()
    {
        // Checked first, because the info and max health read below belong to the current
        // stickman.
        if (Entry.Instance.stickmanMan.CurrentStickman == null)
        {
            return;
        }

        if (Resetter.IsInResetProcess)
        {
            return;
        }

        var stickmanInfo = Entry.Instance.stickmanMan.CurrentStickmanInfo;
        if (!stickmanInfo.Sharable)
        {
            return;
        }

        SharableCenter.TryAddSharableContent(Entry.Instance.sharableContentBuilder.BeatSpecialStickman(stickmanInfo, Entry.Instance.stickmanMan.CurrentMaxHealth));
    }
}
