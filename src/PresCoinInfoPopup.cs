/*
 * Activates the popup and shows the extra profit percentage that comes from the player's current
 * PresCoins.
 */
using TELRANOR;
using UnityEngine;

public class PresCoinInfoPopup : MonoBehaviour
{


    [SerializeField]
    private FormatedText text = null;

    [ContextMenu("Show")]
    public void Show()
    {
        this.gameObject.SetActiveExtend(true);

        // For example, 3 PresCoins × 0.05 per coin × 100 gives 15, which is shown as "15%". The
        // int cast drops any fraction.
        int percentProgress = (int)(Entry.Instance.playerDataObject.Data.PresCoins * Entry.Instance.gameBalance.extraProfitPerPresCoin * 100);
        this.text.SetText(BigNumberStringUnited.ToLargeNumberString(percentProgress) + "%");
    }

}
