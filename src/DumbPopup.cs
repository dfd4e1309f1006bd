/*
 * Popup driven by its GameObject's active state. Enabling the object asks the manager to show it,
 * and disabling the object closes it.
 */
using BS;
using UnityEngine;

public class DumbPopup : Popup
{
    [Header("DumbPopup")]
    [SerializeField]
    private bool hideContentWhenInactive = true;

    bool ignoreClosePopupFlag;

    public void OnEnable()
    {
        // If the manager queues the popup instead of showing it, the object deactivates itself
        // until the manager calls ShowPopup.
        if (!IsShowing && !Entry.Instance.popupManager.TryShowPopup(this))
        {
            gameObject.SetActiveExtend(false);
        }
    }

    public void OnDisable()
    {
        if (IsShowing)
        {
            // The object is already being disabled, so the flag makes ClosePopup skip its own
            // deactivation. Close still clears IsShowing and notifies the manager.
            ignoreClosePopupFlag = true;
            Close();
        }
    }

    protected override void ClosePopup()
    {
        if (ignoreClosePopupFlag)
        {
            ignoreClosePopupFlag = false;
            return;
        }

        gameObject.SetActiveExtend(false);
    }

    protected override void ShowPopup()
    {
        gameObject.SetActiveExtend(true);
        Content.SetActiveExtend(true);
    }

    public override void OnBecomeInactive()
    {
        base.OnBecomeInactive();

        if (hideContentWhenInactive)
        {
            Content.SetActiveExtend(false);
        }
    }

    public override void OnBecomeActiveAgain()
    {
        base.OnBecomeActiveAgain();

        Content.SetActiveExtend(true);
    }
}
