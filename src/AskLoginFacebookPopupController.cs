/*
 * Asks the player to log in and counts in PlayerPrefs how often the popup has appeared. A negative
 * count means the player chose never to be asked again, so later requests are denied without
 * showing anything.
 */
using UnityEngine;

public class AskLoginFacebookPopupController : MonoBehaviour
{
    private const string AskedCountKey = "AskLoginFbCountKey";

    [SerializeField] private GameObject neverAskAgainButton = null;
    [SerializeField] private int minShowingUpCount = 2; // neverAskAgainButton shows up after this count

    private System.Action onAccept;
    private System.Action onDeny;

    private bool inited;
    private int askedCount;

    private void TryInit()
    {
        if (inited)
        {
            return;
        }

        LoadAskedCount();

        inited = true;
    }

    private void LoadAskedCount()
    {
        askedCount = PlayerPrefs.GetInt(AskedCountKey, 0); 
    }

    private void SaveAskedCount()
    {
        PlayerPrefs.SetInt(AskedCountKey, askedCount);
    }

    public void Show(System.Action onAccept, System.Action onDeny)
    {
        TryInit();

        // After OnTapNever the count is far below zero, and Show returns before incrementing, so
        // it stays negative.
        if (askedCount < 0)
        {
            onDeny?.Invoke();
            return;
        }

        // Checked before the increment: with a minimum of 2, counts 0, 1 and 2 hide the button, so
        // it first appears on the fourth showing.
        neverAskAgainButton.gameObject.SetActiveExtend(askedCount > minShowingUpCount);

        this.onAccept = onAccept;
        this.onDeny = onDeny;
        gameObject.SetActive(true);
        // The count rises and is saved only when the popup actually opens.
        askedCount++;
        SaveAskedCount();
    }

    public void OnTapLogin()
    {
        onAccept?.Invoke();
    }

    public void OnTapNo()
    {
        onDeny?.Invoke();
    }

    public void OnTapNever()
    {
        askedCount = -999999;
        SaveAskedCount();

        onDeny?.Invoke();
    }
}
