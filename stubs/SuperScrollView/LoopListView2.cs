// Stand-in for SuperScrollView's LoopListView2 and LoopListViewItem2: a list that makes all its
// items through the game's callback, lays them out one after another (left to right when its
// ScrollRect scrolls only horizontally, else top to bottom), and scrolls by moving the content.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    public class LoopListViewItem2 : LoopViewItemBase
    {
        internal float start;
        internal float size;

        /// <summary>From the viewport's centre to the item's centre along the list; set by UpdateAllShownItemSnapData.</summary>
        public float DistanceWithViewPortSnapCenter { get; internal set; }
    }

    public class LoopListView2 : LoopViewBase<LoopListViewItem2>
    {
        bool Vertical => ScrollRect == null || ScrollRect.vertical || !ScrollRect.horizontal;
        // A top-to-bottom list scrolls by moving its content up (+y), a left-to-right one by moving it left (-x).
        float Sign => Vertical ? 1 : -1;
        int Axis => Vertical ? 1 : 0;
        // How far the list is scrolled; the content's position when there is a content to move.
        float scroll;

        public int ShownItemCount => shown.Count;

        public void InitListView(int itemTotalCount, Func<LoopListView2, int, LoopListViewItem2> onGetItemByIndex)
        {
            Build(itemTotalCount, i => onGetItemByIndex(this, i));
            float start = 0;
            foreach (LoopListViewItem2 item in shown)
            {
                var rt = item.transform as RectTransform;
                item.start = start;
                item.size = rt != null ? rt.rect.size[Axis] : 0;
                if (rt != null)
                {
                    Vector2 pos = rt.anchoredPosition;
                    pos[Axis] = -Sign * start;
                    rt.anchoredPosition = pos;
                }
                start += item.size;
            }
            if (Content != null)
            {
                Vector2 size = Content.sizeDelta;
                size[Axis] = start;
                Content.sizeDelta = size;
            }
        }

        public LoopListViewItem2 GetShownItemByIndex(int index)
        {
            return index >= 0 && index < shown.Count ? shown[index] : null;
        }

        /// <summary>Scrolls so that the item starts offset past the viewport's start (an unknown index scrolls to the first).</summary>
        public void MovePanelToItemIndex(int itemIndex, float offset)
        {
            LoopListViewItem2 item = shown.Find(x => x.ItemIndex == itemIndex);
            scroll = (item != null ? item.start : 0) + offset;
            if (Content == null)
                return;
            Vector2 pos = Content.anchoredPosition;
            pos[Axis] = Sign * scroll;
            Content.anchoredPosition = pos;
        }

        public void UpdateAllShownItemSnapData()
        {
            var viewport = ScrollRect != null && ScrollRect.viewport != null ? ScrollRect.viewport : transform as RectTransform;
            if (Content != null)
                scroll = Sign * Content.anchoredPosition[Axis];
            float centre = scroll + (viewport != null ? viewport.rect.size[Axis] / 2 : 0);
            foreach (LoopListViewItem2 item in shown)
                item.DistanceWithViewPortSnapCenter = item.start + item.size / 2 - centre;
        }
    }
}
