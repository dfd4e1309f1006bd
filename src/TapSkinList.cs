/*
 * Supplies a virtualized scroller with one fixed-size cell per tap skin. Each cell's data index is
 * used directly as the skin id. The scroller is hooked up and loaded on the first enable only.
 */
using EnhancedUI.EnhancedScroller;
using TELRANOR;
using UnityEngine;

public class TapSkinList : MonoBehaviour, IEnhancedScrollerDelegate
{
    [SerializeField]
    private TapSkinListItem itemPrototype;
    [SerializeField]
    private EnhancedScroller enhancedScroller;
    [SerializeField]
    private float cellSize = 100f;

    private bool inited;

    public void Awake()
    {
        // Hides the template, so only cells handed out by the scroller are visible.
        itemPrototype.gameObject.SetActive(false);
    }

    public void OnEnable()
    {
        TryInit();
    }

    private void TryInit()
    {
        if (inited)
        {
            return;
        }

        enhancedScroller.Delegate = this;
        enhancedScroller.ReloadData();

        inited = true;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        var cellView = scroller.GetCellView(itemPrototype) as TapSkinListItem;
        cellView.SetSkinId(dataIndex);
        // Cells come from the inactive template, so each one is activated before it is returned.
        cellView.gameObject.SetActive(true);

        return cellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return cellSize;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return Entry.Instance.tapSkinsSetting.Count;
    }
}
