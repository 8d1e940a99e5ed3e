// Stand-in for SuperScrollView's LoopGridView and LoopGridViewItem: a grid that makes all its items
// through the game's callback and places them in rows of ColumnCount, top left to bottom right.
using System;
using UnityEngine;

namespace SuperScrollView
{
    public class LoopGridViewItem : LoopViewItemBase
    {
        public int Row { get; internal set; }
        public int Column { get; internal set; }
        public bool IsInitHandlerCalled { get; set; }
    }

    public class LoopGridView : LoopViewBase<LoopGridViewItem>
    {
        public int ColumnCount = 1;
        int itemTotalCount;
        Func<LoopGridView, int, int, int, LoopGridViewItem> onGetItemByRowColumn;

        public void InitGridView(int itemTotalCount, Func<LoopGridView, int, int, int, LoopGridViewItem> onGetItemByRowColumn)
        {
            this.itemTotalCount = itemTotalCount;
            this.onGetItemByRowColumn = onGetItemByRowColumn;
            RefreshAllShownItem();
        }

        public void RefreshAllShownItem()
        {
            if (onGetItemByRowColumn == null)
                return;
            int columns = Mathf.Max(1, ColumnCount);
            // Unlike SuperScrollView, which makes only the items in view, this stub asks the
            // callback for every index on each refresh and places each item by its own width and
            // height.
            Build(itemTotalCount, i =>
            {
                int row = i / columns;
                int column = i % columns;
                LoopGridViewItem item = onGetItemByRowColumn(this, i, row, column);
                if (item != null)
                {
                    item.Row = row;
                    item.Column = column;
                    if (item.transform is RectTransform rt)
                        rt.anchoredPosition = new Vector2(column * rt.rect.width, -row * rt.rect.height);
                }
                return item;
            });
        }
    }
}
