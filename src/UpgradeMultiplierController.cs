/*
 * Shows the player's upgrade multiplier and steps it to the next value on each NextMultiplier
 * call.
 */
using UnityEngine;
using UnityEngine.UI;
using TELRANOR;

public class UpgradeMultiplierController : MonoBehaviour
{
    [SerializeField]
    private FormatedText text;

    private PlayerData playerData;

    public void Awake()
    {
        playerData = Entry.Instance.playerDataObject.Data;

        UpdateText();
    }

    public void UpdateText()
    {
        text.SetText(UpgradeMultiplierHelper.GetName(playerData.UpgradeMultiplier));
    }

    public void NextMultiplier()
    {
        // ++ moves to the next underlying enum value, so the order follows the enum's values up to
        // Max and then wraps back to One.
        if (playerData.UpgradeMultiplier < UpgradeMultiplier.Max)
        {
            playerData.UpgradeMultiplier++;
        }
        else
        {
            playerData.UpgradeMultiplier = UpgradeMultiplier.One;
        }

        UpdateText();
    }

}
