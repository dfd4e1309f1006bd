/*
 * Builds one row per TargetLevel milestone by cloning a template row, then fills the rows in
 * sorted order. It refills them whenever TargetLevel recomputes its list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetLevelListDisplayer : MonoBehaviour
{
    [SerializeField]
    private TargetLevelItemDisplayer firstTargetLevelItemDisplayer;

    private List<TargetLevelItemDisplayer> targetLevelItemDisplayers;

    public void Awake()
    {
        InitList();
        UpdateList();

        TargetLevel.OnUpdatedList += TargetLevel_OnUpdatedList;
    }

    public void OnDestroy()
    {
        TargetLevel.OnUpdatedList -= TargetLevel_OnUpdatedList;
    }

    private void TargetLevel_OnUpdatedList()
    {
        UpdateList();
    }

    public void OnEnable()
    {
        MyAnalytics.LogShowTargetLevelPopup();
    }

    private void InitList()
    {
        // The row count is fixed here from the item count at Awake, so TargetLevel must have built
        // its list before this runs.
        List<TargetLevel.TargetLevelItem> items = Entry.Instance.targetLevel.targetLevelItems;

        targetLevelItemDisplayers = new List<TargetLevelItemDisplayer>();

        targetLevelItemDisplayers.Add(firstTargetLevelItemDisplayer);

        // The template counts as the first row, and clones go under the same parent. For example,
        // five items yield the template plus four copies.
        while (targetLevelItemDisplayers.Count < items.Count)
        {
            TargetLevelItemDisplayer newItem = Instantiate(firstTargetLevelItemDisplayer,
                firstTargetLevelItemDisplayer.transform.parent);

            targetLevelItemDisplayers.Add(newItem);
        }
    }

    private void UpdateList()
    {
        List<TargetLevel.TargetLevelItem> targetLevelItems = Entry.Instance.targetLevel.targetLevelItems;

        for (int i = 0; i < targetLevelItems.Count; i++)
        {
            // Rows are matched to items by index, so row i shows the i-th lowest milestone after
            // TargetLevel's sort.
            targetLevelItemDisplayers[i].SetTargetLevelItem(targetLevelItems[i]);
        }
    }
}
