/*
 * A two-press reset button. The first press shows one of two confirmation objects, picked by
 * whether a reset is currently worthwhile, and fires onInitiatedReset. The second press fires
 * onConfirmed. Enabling the component again returns it to the first step.
 */
using UnityEngine;
using UnityEngine.Events;

public class ResetButtonController : MonoBehaviour
{
    [Space]
    [SerializeField]
    private UnityEvent onInitiatedReset = new UnityEvent();

    [SerializeField]
    private UnityEvent onConfirmed = new UnityEvent();


    [SerializeField]
    private GameObject shouldConfirmationObject = null;

    [SerializeField]
    private GameObject shouldNotConfirmationObject = null;




    bool initiatedReset = false;
    public void OnEnable()
    {
        // Each time the component is enabled again, the next press starts the flow from the
        // beginning rather than confirming.
        initiatedReset = false;
    }

    public void HandlePress()
    {
        if (initiatedReset)
        {
            Confirm();
        }
        else
        {
            initiatedReset = true;
            InitiateReset();
        }

        // This is logged on every press, whether the press starts the flow or confirms it.
        MyAnalytics.LogTapOnResetButton();
    }

    /// <summary>
    /// Calling this directly leaves initiatedReset unchanged, so the next HandlePress starts the
    /// flow again.
    /// </summary>
    public void InitiateReset()
    {
        if (ShouldResetNotification.ShouldReset())
        {
            shouldConfirmationObject.gameObject.SetActive(true);
        }
        else
        {
            shouldNotConfirmationObject.gameObject.SetActive(true);
        }

        onInitiatedReset.Invoke();
    }

    public void Confirm()
    {
        onConfirmed.Invoke();
    }

}
