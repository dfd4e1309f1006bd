// Stand-in for EnhancedScroller v2: makes a view for every cell the delegate counts, reusing the views of the last load.
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour { }

    public class EnhancedScroller : MonoBehaviour
    {
        // Each view made, with the prefab it was made from.
        readonly List<KeyValuePair<EnhancedScrollerCellView, EnhancedScrollerCellView>> active = new List<KeyValuePair<EnhancedScrollerCellView, EnhancedScrollerCellView>>();
        readonly List<KeyValuePair<EnhancedScrollerCellView, EnhancedScrollerCellView>> recycled = new List<KeyValuePair<EnhancedScrollerCellView, EnhancedScrollerCellView>>();
        int jumpedDataIndex;

        public IEnhancedScrollerDelegate Delegate { get; set; }
        public int StartCellViewIndex { get; private set; }
        public int EndCellViewIndex { get; private set; } = -1;

        public void ReloadData()
        {
            foreach (var pair in active)
            {
                if (pair.Key != null)
                {
                    pair.Key.gameObject.SetActive(false);
                    recycled.Add(pair);
                }
            }
            active.Clear();

            // GetCellViewSize is never called and views are not positioned here, unlike the real
            // scroller, which sizes each cell with it to lay the cells out.
            int count = Delegate == null ? 0 : Delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
                Delegate.GetCellView(this, i, i);

            // Views that this load did not reuse are destroyed here, whereas the real scroller
            // keeps recycled views for later loads.
            foreach (var pair in recycled)
            {
                if (pair.Key != null)
                    Destroy(pair.Key.gameObject);
            }
            recycled.Clear();

            StartCellViewIndex = 0;
            EndCellViewIndex = count - 1;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            int i = recycled.FindIndex(pair => pair.Value == cellPrefab && pair.Key != null);
            EnhancedScrollerCellView view;
            if (i >= 0)
            {
                view = recycled[i].Key;
                recycled.RemoveAt(i);
            }
            else
            {
                view = Instantiate(cellPrefab, transform);
            }
            view.gameObject.SetActive(true);
            active.Add(new KeyValuePair<EnhancedScrollerCellView, EnhancedScrollerCellView>(view, cellPrefab));
            return view;
        }

        // Every cell has a view, so there is nothing to scroll into sight; the index is only kept.
        public void JumpToDataIndex(int dataIndex, float scrollerOffset, float cellOffset)
        {
            jumpedDataIndex = dataIndex;
        }
    }
}
