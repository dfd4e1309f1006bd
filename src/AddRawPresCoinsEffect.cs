/*
 * Credits raw pres coins to player data at once and shows one effect per frame for the total
 * credited since the last effect.
 */
using TELRANOR;
using UnityEngine;
using UnityEngine.Events;

public class AddRawPresCoinsEffect : MonoBehaviour
{
    [SerializeField] private FormatedText text = null;
    [SerializeField] private UnityEvent effectDelegate = new UnityEvent();

    [Header("Test")]
    [SerializeField] private long TEST_RawPresCoins  = 1;

    private long addedRawPresCoins;

    public void AddRawPresCoins(long rawPresCoinsAmount)
    {
        addedRawPresCoins += rawPresCoinsAmount;
        // Player data changes immediately and only the display waits for LateUpdate. Example:
        // calls with 2 and 5 in one frame add 7 to the data and show 7 once.
        Entry.Instance.playerDataObject.Data.RawPresCoins += rawPresCoinsAmount;
    }

    private void PlayEffect()
    {
        text.SetText(BigNumberStringUnited.ToLargeNumberString(addedRawPresCoins));
        effectDelegate.Invoke();
        // Resetting after display means the next effect shows only newer additions.
        addedRawPresCoins = 0;
    }

    public void LateUpdate()
    {
        if (addedRawPresCoins > 0)
        {
            PlayEffect();
        }
    }

    [ContextMenu("Test_AddRawPresCoins")]
    private void Test_AddRawPresCoins()
    {
        AddRawPresCoins(TEST_RawPresCoins);
    }
}
