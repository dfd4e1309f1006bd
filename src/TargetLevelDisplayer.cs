/*
 * Shows the current target level from the shared TargetLevel as formatted text and refreshes it
 * whenever that list is recomputed.
 */
using UnityEngine;
using UnityEngine.UI;
using TELRANOR;

public class TargetLevelDisplayer : MonoBehaviour
{
    [SerializeField]
    private FormatedText text;

    public void Awake()
    {
        // Reads CurrentTargetLevel directly, which stays 0 until TargetLevel has run UpdateList at
        // least once.
        UpdateText();

        // Subscribes in Awake and unsubscribes in OnDestroy.
        TargetLevel.OnUpdatedList += TargetLevel_OnUpdatedList;
    }

    public void OnDestroy()
    {
        TargetLevel.OnUpdatedList -= TargetLevel_OnUpdatedList;
    }

    private void TargetLevel_OnUpdatedList()
    {
        UpdateText();
    }

    private void UpdateText()
    {
        text.SetText(Entry.Instance.targetLevel.CurrentTargetLevel.ToString());
    }
}
