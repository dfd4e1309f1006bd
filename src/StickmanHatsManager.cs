/*
 * Picks which hat a stickman wears and handles dropping it. On Awake, the first stickman restores
 * the saved hat index from player data. Otherwise, or when none is saved, index 0 is used until
 * the kill count reaches minKillsToWearHat, and after that a weighted random pick. The chosen hat
 * id is saved, and detaching sets it to -99 so it is not restored. After detaching, the manager
 * destroys itself on the next reset.
 */
using TELRANOR;
using System.Collections.Generic;
using UnityEngine;

public class StickmanHatsManager : MonoBehaviour
{
    [SerializeField] List<StickmanHatController> stickmanHatControllers;
    [SerializeField] float detachedZ = -5;
    [SerializeField] int minKillsToWearHat = 12;

    StickmanHatController activeHat;
    bool detached = false;


    public void Awake()
    {
        if (RetrieveOldHat() == false)
            ActivateRandomHat();
    }

    public void OnDisable()
    {
        // Removes the reset handler that Detach adds.
        Resetter.OnBeforeReset -= Resetter_OnBeforeReset;
    }

    bool RetrieveOldHat()
    {
        if (Entry.Instance.stickmanMan.IsFirstStickman == false)
            return false;

        PlayerData playerData = Entry.Instance.playerDataObject.Data;

        if (playerData.StickmanCurrentHat < 0)
            return false;

        // The saved hat id is used as a list index, so each controller's HatId must match its
        // position.
        ActivateHat(stickmanHatControllers[playerData.StickmanCurrentHat]);

        return true;
    }

    public void Detach()
    {
        // Repeat calls return early, so a drop is not counted twice and the reset handler is not
        // added twice.
        if (detached) return;

        detached = true;

        SetDetachedZ();

        // Hat id 0 does not count as a drop.
        if(activeHat.HatId > 0 )
        {
            MyAnalytics.LogDropHat();
            Entry.Instance.playerDataObject.Data.HatDropsCount++;
        }

        activeHat.Detach();

        Entry.Instance.playerDataObject.Data.StickmanCurrentHat = -99;

        Resetter.OnBeforeReset += Resetter_OnBeforeReset;
    }

    private void Resetter_OnBeforeReset()
    {
        Destroy(gameObject);
    }

    public void OnMouseUpAsButton()
    {
        activeHat.OnTapped();
    }

    void ActivateRandomHat()
    {
        StickmanHatController stickmanHatController;

        if (Entry.Instance.playerDataObject.Data.StickmanKilledCount < minKillsToWearHat)
        {
            stickmanHatController = stickmanHatControllers[0];
        }
        else
        {
            stickmanHatController = Weighter.PickOne(stickmanHatControllers);
        }

        ActivateHat(stickmanHatController);
    }

    void SetDetachedZ()
    {
        var pos = transform.position;
        pos.z = detachedZ;
        transform.position = pos;
    }

    void ActivateHat(StickmanHatController stickmanHatController)
    {
        activeHat = stickmanHatController;
        stickmanHatController.gameObject.SetActive(true);

        Entry.Instance.playerDataObject.Data.StickmanCurrentHat = stickmanHatController.HatId;
    }
}
