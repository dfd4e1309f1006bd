/*
 * Shows a tutorial only while the player's level is at most maxLevel, and closes it on the first
 * brick throw.
 */
using UnityEngine;
using UnityEngine.Events;

public class Tutorial : MonoBehaviour
{
    [SerializeField]
    private int maxLevel;
    [SerializeField, Space]
    private UnityEvent onClose = new UnityEvent();

    public void OnEnable()
    {
        bool show = Entry.Instance.playerDataObject.Data.PlayerLevel <= maxLevel;
        // Hidden past maxLevel by deactivating itself; OnDisable drops the throw handler.
        gameObject.SetActive(show);
        if (show)
        {
            BrickThrower.OnThrowThisFrame += BrickThrower_OnThrowThisFrame;
        }
    }

    public void OnDisable()
    {
        BrickThrower.OnThrowThisFrame -= BrickThrower_OnThrowThisFrame;
    }

    private void BrickThrower_OnThrowThisFrame()
    {
        // Unsubscribes first so onClose fires only once per enable, even if the object stays
        // active.
        BrickThrower.OnThrowThisFrame -= BrickThrower_OnThrowThisFrame;

        onClose.Invoke();
    }
}
