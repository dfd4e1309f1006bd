/*
 * While enabled, relays the three static Resetter events to inspector UnityEvents so scene objects
 * can respond to each reset phase.
 */
using UnityEngine;
using UnityEngine.Events;

public class ResetTriggerer : MonoBehaviour
{
    [Space]
    [SerializeField]
    private UnityEvent onBeforeReset = new UnityEvent();

    [SerializeField]
    private UnityEvent onReset = new UnityEvent();

    [SerializeField]
    private UnityEvent onAfterReset = new UnityEvent();

    public void OnEnable()
    {
        // Each subscription here is paired with a removal in OnDisable; without those removals, an
        // enabled-disabled-enabled cycle would invoke the handlers twice.
        Resetter.OnBeforeReset += Resetter_OnBeforeReset;
        Resetter.OnReset += Resetter_OnReset;
        Resetter.OnAfterReset += Resetter_OnAfterReset;
    }

    public void OnDisable()
    {
        Resetter.OnBeforeReset -= Resetter_OnBeforeReset;
        Resetter.OnReset -= Resetter_OnReset;
        Resetter.OnAfterReset -= Resetter_OnAfterReset;
    }

    private void Resetter_OnAfterReset()
    {
        onAfterReset.Invoke();
    }

    private void Resetter_OnReset()
    {
        onReset.Invoke();
    }

    private void Resetter_OnBeforeReset()
    {
        onBeforeReset.Invoke();
    }
}
