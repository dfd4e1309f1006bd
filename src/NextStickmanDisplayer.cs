/*
 * Label that shows the name of the stickman chosen to come next. It refreshes on enable and
 * whenever PlayerData reports a change while enabled.
 */
using UnityEngine;
using TELRANOR;

public class NextStickmanDisplayer : MonoBehaviour
{
    private const string RandomStickmanName = "[RANDOM]";

    [SerializeField]
    private FormatedText nameText;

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
        int nextStickmanId = Entry.Instance.playerDataObject.Data.NextStickmanId;
        // A negative id means no stickman has been chosen, so the random placeholder text is shown
        // instead.
        if (nextStickmanId >= 0)
        {
            StickmanInfo stickmanInfo = Entry.Instance.stickmanPrototypesManager.GetStickmanInfo(nextStickmanId);
            nameText.SetText(stickmanInfo.name);
        }
        else
        {
            nameText.SetText(RandomStickmanName);
        }
    }
}
