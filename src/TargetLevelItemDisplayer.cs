/*
 * Draws one milestone row: its level, its description, a progress bar and a text colour that marks
 * it locked or unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetLevelItemDisplayer : MonoBehaviour
{
    [SerializeField]
    private Text levelText;
    [SerializeField]
    private Text descriptionText;
    [SerializeField]
    private Image progressImage;
    [SerializeField]
    private Color lockedColor;
    [SerializeField]
    private Color unlockedColor;

    private TargetLevel.TargetLevelItem targetLevelItem;

    public void SetTargetLevelItem(TargetLevel.TargetLevelItem targetLevelItem)
    {
        this.targetLevelItem = targetLevelItem;
        UpdateView();
    }

    private void UpdateView()
    {
        // Nothing is shown until an item is assigned through SetTargetLevelItem.
        if (targetLevelItem == null)
        {
            return;
        }

        int targetLevel = targetLevelItem.Level;
        // Progress is measured from the previous milestone, or from level 0 for the first one.
        int lastLevel = targetLevelItem.lastItem == null ? 0 : targetLevelItem.lastItem.Level;

        levelText.text = targetLevel.ToString();
        descriptionText.text = targetLevelItem.description;

        int currentLevel = (int)Entry.Instance.playerDataObject.Data.PlayerLevel;
        // For example, previous milestone 10, target 20 and player level 14 give 0.4. Clamp01
        // keeps values below the previous milestone at 0 and values past the target at 1.
        float progress = (float)(currentLevel - lastLevel) / (targetLevel - lastLevel);
        progress = Mathf.Clamp01(progress);

        progressImage.fillAmount = progress;

        descriptionText.color = currentLevel < targetLevel ? lockedColor : unlockedColor;
    }
}
