/*
 * Feeds SharableCenter's items into an EnhancedScroller as cells of one fixed height. Start runs
 * Init once to hide the prototype, install the delegate, load the data and subscribe. Because
 * OnEnable runs before Start, only later enables reload and resubscribe, and each OnDisable
 * unsubscribes, so at most one handler is attached. Every enable logs that the center was shown.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

public class SharableListView : MonoBehaviour, IEnhancedScrollerDelegate
{
    [SerializeField]
    private float sharableItemViewPrototypeHeight = 60;
    [SerializeField]
    private EnhancedScroller enhancedScroller;
    [Space, SerializeField]
    private SharableItemView sharableItemViewPrototype;

    private bool inited;

    public void OnEnable()
    {
        if (inited)
        {
            enhancedScroller.ReloadData();
            SharableCenter.OnChanged += SharableCenter_OnChanged;
        }
        MyAnalytics.LogShowSharableCenter();
    }

    public void OnDisable()
    {
        SharableCenter.OnChanged -= SharableCenter_OnChanged;
    }

    public void Start()
    {
        if (!inited)
        {
            Init();   
        }
    }

    private void Init()
    {
        // The prototype stays inactive; the scroller creates or reuses copies of it.
        sharableItemViewPrototype.gameObject.SetActiveExtend(false);
        enhancedScroller.Delegate = this;
        enhancedScroller.ReloadData();
        SharableCenter.OnChanged += SharableCenter_OnChanged;
        inited = true;
    }

    private void SharableCenter_OnChanged()
    {
        enhancedScroller.ReloadData();
    }

    #region Implementation of IEnhancedScrollerDelegate

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        SharableItemView cellView = scroller.GetCellView(sharableItemViewPrototype) as SharableItemView;

        // The scroller asks for indexes below GetNumberOfCells, which matches
        // SharableCenter.Count.
        cellView.SetData(SharableCenter.GetSharableContent(dataIndex));
        // Copies of the inactive prototype start inactive, so each returned cell is switched on.
        cellView.gameObject.SetActiveExtend(true);

        return cellView;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        return sharableItemViewPrototypeHeight;
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return SharableCenter.Count;
    }

    #endregion
}
