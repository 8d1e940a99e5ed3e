using System;
using System.Collections.Generic;
using UnityEngine;

public class ScrollViewOptimizer_V : MonoBehaviour
{
    List<GameObject> items = new List<GameObject>();
    List<GameObject> itemChilds = new List<GameObject>();
        
    protected Vector2 edge;
    public Vector2 LimitOffset;
    public float checkOffset;
    protected Transform scaleTransform;
    
    private int index;
    /// <summary>
    /// Shared by all instances. Starts at -1, so the first read returns 0.
    /// </summary>
    private static int indexAdd = -1;
    public static int IndexAdd
    {
        get
        {
            // Each Init takes the next of 0, 1, 2. This spreads instances over three frames so not
            // all lists are checked in the same frame.
            indexAdd = (indexAdd + 1) % 3;
            return indexAdd;
        }
    }

    public void Init(Transform scaleTransform)
    {
        Clear();
        this.scaleTransform = scaleTransform;

        // Uses screen height, since this version checks items by their y position.
        edge = new Vector2(-Screen.height / 2 + LimitOffset.x, Screen.height / 2 + LimitOffset.y);
        index = IndexAdd;
    }

    public void SetData(List<GameObject> items, List<GameObject> itemChilds)
    {
        this.items = items;
        this.itemChilds = itemChilds;
    }
    public void AddItem(GameObject item, GameObject itemChild)
    {
        if (!items.Contains(item))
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
        // Each instance runs only one frame in three. An item can stay visible or hidden for up to
        // two frames after it crosses an edge.
        if (Time.frameCount % 3 != index)
            return;
        
        for (int i = 0; i < items.Count; i++)
        {
            if (itemChilds[i].activeSelf)
            {
                // Compares against edge times the x scale, not the y scale as in the horizontal
                // version.
                if (items[i].transform.position.y + checkOffset < edge.x * scaleTransform.localScale.x)
                {
                    itemChilds[i].SetActive(false);
                }
                else if (items[i].transform.position.y + checkOffset > edge.y * scaleTransform.localScale.x)
                {
                    itemChilds[i].SetActive(false);
                }
            }
            else if (!itemChilds[i].activeSelf
                && items[i].transform.position.y + checkOffset >= edge.x * scaleTransform.localScale.x
                && items[i].transform.position.y + checkOffset <= edge.y * scaleTransform.localScale.x)
            {
                itemChilds[i].SetActive(true);
            }
        }
    }
}
