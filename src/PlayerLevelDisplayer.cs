/*
 * Shows the player's level as formatted large-number text, checking each frame and updating the
 * text only when the level differs from the last one shown.
 */
using TELRANOR;
using UnityEngine;
using UnityEngine.UI;

public class PlayerLevelDisplayer : MonoBehaviour
{
    [SerializeField]
    private FormatedText text = null;

    PlayerData playerData;

    private void Awake()
    {

        // Get Data
        playerData = Entry.Instance.playerDataObject.Data;


    }

    public void OnEnable()
    {
        TryShowLevel();
    }

    void Update()
    {
        TryShowLevel();
    }

    /// <summary>
    /// Starts at -1 so the first check always writes the text.
    /// </summary>
    double lastLevel = -1;
    void TryShowLevel()
    {
        double currentPlayerLevel = playerData.PlayerLevel;
        if (currentPlayerLevel != lastLevel)
        {
            text.SetText(BigNumberStringUnited.ToLargeNumberString(currentPlayerLevel));
            lastLevel = currentPlayerLevel;
        }
    }
}
