/*
 * Moves player progress saved under an older data key into the current player data once, then
 * erases the old entry. Awake asks the writable-data manager whether the old key exists. If it
 * does, Recover merges clamped amounts of each currency and hat from the old PlayerData into the
 * current one. Only after that does DeleteOldData remove the key, so the merge does not repeat on
 * later launches, and an exception during the merge leaves the old data in place.
 */
using System.Collections.Generic;
using UnityEngine;
using FENRADEX.Core.Architecture.WritableData;

public class RecoverDataFromOldBinaryFormat : MonoBehaviour
{
    /// <summary>
    /// Caps on what recovery may add. For example, an old AdCoins of 1000 adds 400, and a negative
    /// value adds 0.
    /// </summary>
    private const int MaxAdCoins = 400;
    private const float MaxPresCoins = 500;
    private const int MaxHatsEach = 20;

    [SerializeField]
    private PlayerDataObject oldPlayerDataObject;

    public void Awake()
    {
        if (HasOldData())
        {
            Recover();

            DeleteOldData();
        }
    }

    private void Recover()
    {
        PlayerData oldData = oldPlayerDataObject.Data;
        PlayerData currentData = Entry.Instance.playerDataObject.Data;

        Recover(oldData, currentData);
    }

    private void DeleteOldData()
    {
        WritableDataManagerProvider.GetManager().DeleteData(oldPlayerDataObject.Key);
    }

    private void Recover(PlayerData oldData, PlayerData currentData)
    {
        int adCoins = oldData.AdCoins;
        adCoins = Mathf.Clamp(adCoins, 0, MaxAdCoins);
        currentData.AddAdCoins(adCoins);

        // The three old pres-coin amounts are summed before clamping, so the 500 cap applies to
        // their total, not to each one.
        float presCoins = (float)(oldData.RawPresCoins + oldData.PresCoins + oldData.unreceivedRawPresCoinsByIdling);
        presCoins = Mathf.Clamp(presCoins, 0, MaxPresCoins);
        currentData.RawPresCoins += presCoins;

        if (currentData.PurchasedBloodtrail == false && oldData.PurchasedBloodtrail == true)
        {
            currentData.UnlockBloodtrail();
        }

        List<int> hatsCount = oldData.HatsCount;
        for (int i = 0; i < hatsCount.Count; i++)
        {
            if (hatsCount[i] > 0)
            {
                currentData.AddHat(i, Mathf.Clamp(hatsCount[i], 0, MaxHatsEach));
            }
        }
    }

    private bool HasOldData()
    {
        return WritableDataManagerProvider.GetManager().ContainsKey(oldPlayerDataObject.Key);
    }
}
