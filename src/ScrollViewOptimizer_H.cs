using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollViewOptimizer_H : MonoBehaviour
{
    List<GameObject> items = new List<GameObject>();
    List<GameObject> itemChilds = new List<GameObject>();

    protected Vector2 edge;
    public Vector2 LimitOffset;
    public float checkOffset;
    protected Transform scaleTransform;
    public ScrollRect ScrollRect;
    public void Init(Transform scaleTransform)
    {
        this.scaleTransform = scaleTransform;

        // The bounds are half the screen width each side, widened by LimitOffset. Update scales
        // them by scaleTransform each frame.
        edge = new Vector2(-Screen.width / 2 + LimitOffset.x, Screen.width / 2 + LimitOffset.y );
    }

    public void SetData(List<GameObject> items, List<GameObject> itemChilds)
    {
        this.items = items;
        this.itemChilds = itemChilds;
    }
    public void AddItem(GameObject item,GameObject itemChild)
    {
        // Each list skips duplicates on its own. If only one of a pair is already present, the two
        // lists fall out of step by index.
        if(!items.Contains(item))
            items.Add(item);
        if (!itemChilds.Contains(itemChild))
            itemChilds.Add(itemChild);
    }
    public void Clear()
    {
        items.Clear();
        itemChilds.Clear();
    }
    public void Update()
    {
        for (int i = 0; i < items.Count; i++)
        {
            // Init must run before the first Update, because scaleTransform is read there.
            if (itemChilds[i].activeSelf)
            {
                // World x is compared with the screen-space edge times scaleTransform's y scale.
                // This assumes the canvas scales evenly.
                if (items[i].transform.position.x + checkOffset < edge.x * scaleTransform.localScale.y)
                {
                    itemChilds[i].SetActive(false);
                }
                else if (items[i].transform.position.x + checkOffset > edge.y * scaleTransform.localScale.y)
                {
                    itemChilds[i].SetActive(false);
                }
            }
            else if (!itemChilds[i].activeSelf 
                && items[i].transform.position.x + checkOffset >= edge.x * scaleTransform.localScale.y 
                && items[i].transform.position.x + checkOffset <= edge.y * scaleTransform.localScale.y)
            {
                itemChilds[i].SetActive(true);
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
    }

    public void OnDrag(PointerEventData eventData)
    {
        
    }

    public void OnEndDrag(PointerEventData eventData)
    {
      
    }
}
