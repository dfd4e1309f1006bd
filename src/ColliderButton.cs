/*
 * Forwards Unity's collider mouse messages (click, enter, down and over) to UnityEvents assigned
 * in the inspector. It also exposes a separate common action that other code or events can trigger
 * directly.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;

public class ColliderButton : MonoBehaviour
{
    /// <summary>
    /// FormerlySerializedAs makes listeners serialized under the name onClick load into this field.
    /// </summary>
    [SerializeField, FormerlySerializedAs("onClick")]
    private UnityEvent commonAction = new UnityEvent();

    [Space]
    [SerializeField] private UnityEvent onMouseClick;
    [SerializeField] private UnityEvent onMouseEnter;
    [SerializeField] private UnityEvent onMouseOver;
    [SerializeField] private UnityEvent onMouseDown;

    public void TriggerCommonAction()
    {
        if (commonAction != null)
        {
            commonAction.Invoke();
        }
    }

    /// <summary>
    /// Unity sends OnMouseUpAsButton only when the press and the release happen over the same
    /// collider, so this acts as the click event.
    /// </summary>
    public void OnMouseUpAsButton()
    {
        if (onMouseClick != null)
        {
            onMouseClick.Invoke();
        }
    }

    public void OnMouseEnter()
    {
        if (onMouseEnter != null)
        {
            onMouseEnter.Invoke();
        }
    }

    public void OnMouseDown()
    {
        if (onMouseDown != null)
        {
            onMouseDown.Invoke();
        }
    }

    private void OnMouseOver()
    {
        if (onMouseOver != null)
        {
            onMouseOver.Invoke();
        }
    }

    private static bool IsAnyMouseButtonDownOrTouch()
    {
        if (Input.touchCount > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}
