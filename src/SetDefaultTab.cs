/*
 * Switches a toggle group to a chosen default tab, either at Start or when Set is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetDefaultTab : MonoBehaviour
{
    [Space]
    [SerializeField]
    private bool setAtStart = true;

    [SerializeField]
    private ToggleGroup toggleGroup = null;

    [Space]
    [SerializeField]
    private Toggle defaultToggle = null;

    public void Start()
    {
        if (setAtStart)
        {
            this.Set();
        }
    }

    public void Set()
    {
        // All toggles are turned off first so that the default toggle ends up as the only one on.
        this.toggleGroup.SetAllTogglesOff();
        this.defaultToggle.isOn = true;
    }
}
