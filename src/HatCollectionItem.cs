using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class HatCollectionItem : EnhancedScrollerCellView
{
    [SerializeField] Image iconImage;
    [SerializeField] Text nameText;
    [SerializeField] TELRANOR.FormatedText countText;


    /// <summary>
    /// Fills the cell from the hat settings entry at hatId and the player's count of that hat,
    /// shown as a large-number string; hatId must be a valid index in both lists.
    /// </summary>
    public void SetContent(int hatId)
    {
        var hatInfo = Entry.Instance.hatsSetting.hats[hatId];
        var count = Entry.Instance.playerDataObject.Data.HatsCount[hatId];

        iconImage.sprite = hatInfo.sprite;
        nameText.text = hatInfo.name;
        countText.SetText( BigNumberStringUnited.ToLargeNumberString(count));
    }
}
