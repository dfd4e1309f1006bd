/*
 * Shows a corrupted ball's name and recovery progress, and forwards tap and recovered
 * notifications to inspector events.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class BallCorruptionTheme : MonoBehaviour
{
    [SerializeField]
    private Image progressBar;
    [SerializeField]
    private Text text;

    [Header("Event")]
    [SerializeField]
    private UnityEvent onTap;
    [SerializeField]
    private UnityEvent onRecovered;

    public void SetRecoverProgress(float progress)
    {
        // The bar shows what is left, so progress 0.25 fills 75% of it.
        progressBar.fillAmount = 1.0f - progress;
    }

    public void SetBallName(string ballName)
    {
        text.text = ballName;
    }

    public void HandleTap()
    {
        onTap?.Invoke();
    }

    public void HandleRecovered()
    {
        onRecovered?.Invoke();
    }
}
