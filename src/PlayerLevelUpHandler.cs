/*
 * Forwards the static PlayerData level-up event to an inspector UnityEvent, but only while this
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlayerLevelUpHandler : MonoBehaviour
{
    [SerializeField]
    private UnityEvent onLeveledUp = new UnityEvent();



    public void OnEnable()
    {
        PlayerData.OnPlayerLeveledUp += PlayerData_OnPlayerLeveledUp;
    }

    private void PlayerData_OnPlayerLeveledUp()
    {
        onLeveledUp.Invoke();
    }

    public void OnDisable()
    {
        PlayerData.OnPlayerLeveledUp -= PlayerData_OnPlayerLeveledUp;
    }
}
