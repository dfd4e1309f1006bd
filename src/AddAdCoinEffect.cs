/*
 * Plays an on-screen effect for ad coins reported by PlayerData's added event, merging all
 * additions in one frame into a single playback.
 */
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;

public class AddAdCoinEffect : MonoBehaviour
{
    [SerializeField] private FormatedText text = null;
    [SerializeField] private UnityEvent effectDelegate = new UnityEvent();

    [Header("Test")]
    [SerializeField] private int TEST_AdCoins = 1;

    private int addedAdCoins;

    public void Awake()
    {
        PlayerData.OnAdCoinsAdded += PlayerData_OnAdCoinsAdded;
    }

    public void OnDestroy()
    {
        PlayerData.OnAdCoinsAdded -= PlayerData_OnAdCoinsAdded;
    }

    private void PlayerData_OnAdCoinsAdded(int amount)
    {
        // Amounts add up until LateUpdate, so additions of 1 and 3 in the same frame play one
        // effect showing 4.
        addedAdCoins += amount;
    }

    public void LateUpdate()
    {
        if (addedAdCoins > 0)
        {
            PlayEffect(addedAdCoins);
            // Cleared after playing so the same coins are not shown again.
            addedAdCoins = 0;
        }
    }

    private void AddAdCoins(int AdCoinsAmount)
    {
        Entry.Instance.playerDataObject.Data.AddAdCoins(AdCoinsAmount);
    }

    private void PlayEffect(int AdCoinsAmount)
    {
        text.SetText(BigNumberStringUnited.ToLargeNumberString(AdCoinsAmount));
        effectDelegate.Invoke();
    }

    /// <summary>
    /// Editor context-menu action that adds TEST_AdCoins to the player through
    /// PlayerData.AddAdCoins.
    /// </summary>
    [ContextMenu("Test_AddAdCoins")]
    private void Test_AddAdCoins()
    {
        AddAdCoins(TEST_AdCoins);
    }
}
