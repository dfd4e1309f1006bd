/*
 * Toggles a ball booster card between its available and unavailable presentation depending on
 * whether the player owns any balls. While unavailable, it polls every frame and switches once a
 * ball appears. After each reset it re-evaluates and turns polling back on if needed.
 */
using UnityEngine;
using UnityEngine.Events;

public class SetBallBoosterCardAvailability : MonoBehaviour
{
    [SerializeField]
    private UnityEvent setUnavailableDelegate = new UnityEvent();

    [SerializeField]
    private UnityEvent setAvailableDelegate = new UnityEvent();

    private PlayerData playerData;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;
        if (playerData.BallsCount > 0)
        {
            setAvailableDelegate.Invoke();
            // Disabling the component stops Update, so polling runs only while the card is
            // unavailable.
            this.enabled = false;
        }
        else
        {
            setUnavailableDelegate.Invoke();
        }

        // The subscription happens after the check and is not undone by disabling the component,
        // so resets are still handled while polling is off.
        Resetter.OnAfterReset += Resetter_OnAfterReset;
    }

    public void OnDestroy()
    {
        Resetter.OnAfterReset -= Resetter_OnAfterReset;
    }

    private void Resetter_OnAfterReset()
    {
        if (playerData.BallsCount > 0)
        {
            setAvailableDelegate.Invoke();
            this.enabled = false;
        }
        else
        {
            setUnavailableDelegate.Invoke();
            this.enabled = true;
        }
    }

    void Update()
    {
        if (playerData.BallsCount > 0)
        {
            setAvailableDelegate.Invoke();
            this.enabled = false;
            return;
        }
    }
}
