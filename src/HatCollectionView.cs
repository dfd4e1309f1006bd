/*
 * Lists the hats the player owns in a scrolling view, or shows a prompt instead. On enable it
 * checks the player's hat counts and either reloads the scroller with itself as delegate or hides
 * the scroller. GetNumberOfCells rebuilds hatIds from the counts, and GetCellView maps each data
 * index through hatIds, so the count query must run before cells are requested.
 */
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

public class HatCollectionView : MonoBehaviour, IEnhancedScrollerDelegate
{
    [SerializeField] float cellSize = 70;

    [SerializeField] HatCollectionItem collectionItemPrototype;
    [SerializeField] EnhancedScroller enhancedScroller;

    [SerializeField] GameObject noHatsPromptObject;

    List<int> hatIds = new List<int>();
    public void Awake()
    {
        // The prototype stays hidden as a template, and each cell handed out is activated in
        // GetCellView.
        collectionItemPrototype.gameObject.SetActive(false);
    }

    [ContextMenu("Abc")]
    public void OnEnable()
    {
        // Count > 0 only means the list has entries, not that any hat is above zero: counts {0,0}
        // still shows the scroller, with zero cells.
        if(Entry.Instance.playerDataObject.Data.HatsCount.Count > 0 )
        {
            enhancedScroller.gameObject.SetActiveExtend(true);
            noHatsPromptObject.SetActiveExtend(false);

            enhancedScroller.Delegate = this;
            enhancedScroller.ReloadData();
        }
        else
        {
            enhancedScroller.gameObject.SetActiveExtend(false);
            noHatsPromptObject.SetActiveExtend(true);
        }
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        var item = enhancedScroller.GetCellView(collectionItemPrototype) as HatCollectionItem;
        item.gameObject.SetActive(true);

        item.SetContent(hatIds[dataIndex]);

        return item;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return cellSize;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // Only indexes with a count above zero are kept, so data index 0 maps to the first owned
        // hat; counts {0,3,1} give hatIds {1,2}.
        hatIds.Clear();
        var hatsCount = Entry.Instance.playerDataObject.Data.HatsCount;
        for (var i = 0; i < hatsCount.Count; i++)
        {
            if(hatsCount[i] > 0)
            {
                hatIds.Add(i);
            }
        }

        return hatIds.Count;
    }
}
