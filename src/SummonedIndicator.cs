/*
 * Shows an indicator whenever a next stickman has been chosen, meaning the stored id is zero or
 * higher. It updates on enable and on every change while enabled.
 */
using UnityEngine;

public class SummonedIndicator : MonoBehaviour
{
    [SerializeField]
    private GameObject indicator;

    public void OnEnable()
    {
        UpdateView();

        PlayerData.OnNextStickmanChanged += PlayerData_OnNextStickmanChanged;
    }

    public void OnDisable()
    {
        PlayerData.OnNextStickmanChanged -= PlayerData_OnNextStickmanChanged;
    }

    private void PlayerData_OnNextStickmanChanged()
    {
        UpdateView();
    }

    private void UpdateView()
    {
        // A negative id means no stickman is chosen, so the indicator is hidden.
        bool show = Entry.Instance.playerDataObject.Data.NextStickmanId >= 0;
        indicator.SetActiveExtend(show);
    }
}
