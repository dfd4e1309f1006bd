/*
 * Fills a UI image with the player's experience as a fraction of the current level's maximum
 * experience, checking every frame and touching the image only when the fraction changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerExpBarDisplayer : MonoBehaviour
{
    [SerializeField]
    private Image barImage = null;

    PlayerData playerData;

    private void Awake()
    {

        // Get Data
        playerData = Entry.Instance.playerDataObject.Data;


    }

    public void OnEnable()
    {
        TryShowExpBar();
    }

    void Update()
    {
        TryShowExpBar();
    }

    /// <summary>
    /// Starts at -1, which no real fraction equals, so the first check always draws the bar.
    /// </summary>
    float lastBarValue = -1;
    void TryShowExpBar()
    {
        // For example, 250 experience out of 1000 needed for the level gives a fill of 0.25.
        float newBarValue = (float)(playerData.PlayerExp / Entry.Instance.gameBalance.GetLevelMaxExp(playerData.PlayerLevel));
        if (!Mathf.Approximately(newBarValue, lastBarValue))
        {
            barImage.fillAmount = newBarValue;
            lastBarValue = newBarValue;
        }
    }
}
