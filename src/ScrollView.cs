/*
 * A horizontal list of numItems items under content. The first child of content is the item
 * template; ForceRefresh clones it until there are numItems items, places item i at
 * i * (itemSize.x + space.x), hides the rest and calls onItemRender for each shown item.
 */
using System;
using UnityEngine;

public class ScrollView : MonoBehaviour
{
    public class ItemRenderEvent
    {
        private Action<int, Transform> handlers;
        public void AddListener(Action<int, Transform> call) { handlers += call; }
        public void Invoke(int index, Transform item) { if (handlers != null) handlers(index, item); }
    }

    public uint numItems;
    public ItemRenderEvent onItemRender = new ItemRenderEvent();
    public RectTransform content;
    public Vector2 itemSize = new Vector2(200, 200);
    public Vector2 space;

    public void ForceRefresh()
    {
        if (content.childCount == 0)
        {
            return;
        }
        Transform template = content.GetChild(0);
        for (int i = content.childCount; i < numItems; i++)
        {
            Instantiate(template.gameObject, content, false);
        }
        for (int i = 0; i < content.childCount; i++)
        {
            Transform item = content.GetChild(i);
            item.gameObject.SetActive(i < numItems);
            if (i < numItems)
            {
                ((RectTransform)item).anchoredPosition = new Vector2(i * (itemSize.x + space.x), 0);
                onItemRender.Invoke(i, item);
            }
        }
    }
}
