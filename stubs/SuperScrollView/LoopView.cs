// Stand-in for what SuperScrollView's LoopListView2 and LoopGridView share: the item templates
// (ItemPrefabDataList) and NewListViewItem. No virtualisation: every item is made at once through
// the game's callback, under the ScrollRect's content (or the view itself while that is unset);
// items of the last build are recycled when the view is built again.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SuperScrollView
{
    [Serializable]
    public class ItemPrefabConfData
    {
        public GameObject mItemPrefab;
    }

    public class LoopViewItemBase : MonoBehaviour
    {
        public int ItemIndex { get; internal set; }
        internal string prefabName;
    }

    [RequireComponent(typeof(ScrollRect))]
    public abstract class LoopViewBase<TItem> : MonoBehaviour where TItem : LoopViewItemBase
    {
        public List<ItemPrefabConfData> ItemPrefabDataList = new List<ItemPrefabConfData>();
        protected readonly List<TItem> shown = new List<TItem>();
        readonly List<TItem> pool = new List<TItem>();

        public ScrollRect ScrollRect => GetComponent<ScrollRect>();

        protected RectTransform Content => ScrollRect != null ? ScrollRect.content : null;

        Transform Container => Content != null ? Content : transform;

        /// <summary>Asks the game's callback for the item of each index; a null answer leaves the index out.</summary>
        protected void Build(int count, Func<int, TItem> create)
        {
            // With no templates set, the children of the view and of its content (but the content and
            // the viewport) found at the first build are the templates. Templates are kept hidden.
            if (ItemPrefabDataList.Count == 0)
                foreach (Transform parent in Container == transform ? new[] { transform } : new[] { transform, Container })
                    foreach (Transform child in parent)
                        if (child != Container && (ScrollRect == null || child != ScrollRect.viewport))
                            ItemPrefabDataList.Add(new ItemPrefabConfData { mItemPrefab = child.gameObject });
            foreach (ItemPrefabConfData data in ItemPrefabDataList)
                if (data.mItemPrefab != null)
                    data.mItemPrefab.SetActive(false);
            pool.AddRange(shown);
            shown.Clear();
            for (int i = 0; i < count; i++)
            {
                TItem item = create(i);
                if (item == null)
                    continue;
                item.ItemIndex = i;
                shown.Add(item);
            }
            foreach (TItem item in pool)
                if (item != null)
                    item.gameObject.SetActive(false);
        }

        public TItem NewListViewItem(string itemPrefabName)
        {
            pool.RemoveAll(x => x == null);
            TItem item = pool.Find(x => x.prefabName == itemPrefabName);
            if (item != null)
            {
                pool.Remove(item);
            }
            else
            {
                ItemPrefabConfData data = ItemPrefabDataList.Find(x => x.mItemPrefab != null && x.mItemPrefab.name == itemPrefabName);
                if (data == null)
                {
                    Debug.LogError(name + ": no item prefab named " + itemPrefabName);
                    return null;
                }
                GameObject go = Instantiate(data.mItemPrefab, Container);
                item = go.GetComponent<TItem>();
                if (item == null)
                    item = go.AddComponent<TItem>();
                item.prefabName = itemPrefabName;
            }
            item.gameObject.SetActive(true);
            return item;
        }
    }
}
