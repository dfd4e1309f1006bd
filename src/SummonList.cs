/*
 * Fills an EnhancedScroller with one SummonItemView for each stickman marked Summonable, using a
 * fixed cell size. On Start it hides the prototype, builds the filtered list and reloads the
 * scroller, which then calls back for the cell count, the cell sizes and the cell views.
 */
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

public class SummonList : MonoBehaviour, IEnhancedScrollerDelegate
{
    [SerializeField]
    private SummonItemView summonItemViewPrototype;

    [SerializeField]
    private EnhancedScroller enhancedScroller;

    [SerializeField]
    private float cellSize = 90f;

    private List<StickmanInfo> summonableStickmans;

    public void Start()
    {
        Init();
    }

    private void Init()
    {
        // Hides the prototype so that only the scroller's copies appear; each copy is activated in
        // GetCellView.
        summonItemViewPrototype.gameObject.SetActiveExtend(false);

        GetSummonableStickmans();

        enhancedScroller.Delegate = this;
        // ReloadData must come after the list is built, because GetNumberOfCells and GetCellView
        // read summonableStickmans.
        enhancedScroller.ReloadData();
    }

    private void GetSummonableStickmans()
    {
        var stickmanInfos = Entry.Instance.stickmanPrototypesManager.Stickmans;
        summonableStickmans = new List<StickmanInfo>();
        for (int i = 0; i < stickmanInfos.Count; i++)
        {
            var stickmanInfo = stickmanInfos[i];
            if (stickmanInfo.Summonable)
            {
                summonableStickmans.Add(stickmanInfo);
            }
        }
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The cell is bound before it is activated, so SummonItemView.OnEnable sees it as bound
        // and subscribes to updates.
        var summonItemView = scroller.GetCellView(summonItemViewPrototype) as SummonItemView;
        summonItemView.SetStickmanInfo(summonableStickmans[dataIndex]);
        summonItemView.gameObject.SetActiveExtend(true);
        return summonItemView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every cell gets the same size, whatever its index.
        return cellSize;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return summonableStickmans.Count;
    }
}
