/*
 * Forwards each brick-throw notification from BrickThrower to the onTapped UnityEvent. It
 * subscribes only while the component is enabled, so a disabled object raises nothing.
 */
using UnityEngine;
using UnityEngine.Events;

public class TapTriggerer : MonoBehaviour
{
    public void OnEnable()
    {
        BrickThrower.OnThrowThisFrame += BrickThrower_OnThrowThisFrame;
    }

    public void OnDisable()
    {
        BrickThrower.OnThrowThisFrame -= BrickThrower_OnThrowThisFrame;
    }

    private void BrickThrower_OnThrowThisFrame()
    {
        onTapped.Invoke();
    }

    [SerializeField, Space]
    private UnityEvent onTapped = new UnityEvent();
}
