using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

public class ScrollViewOptimizer : MonoBehaviour {

    public GridLayoutGroup Grid;
    protected Vector2 edge;
    private List<GameObject> items;
    private List<GameObject> itemChilds;
    public float checkOffset;

    public void Init(List<GameObject> items, List<GameObject> itemChilds)
    {
       // Half the screen width plus one cell and one spacing, so an item is hidden only once it is
       // a full cell past either side.
       float  width = (Screen.width / 2 ) + (Grid.cellSize.x + Grid.spacing.x);
       edge = new Vector2(-width, width);
       this.items = items;
       this.itemChilds = itemChilds;
    }

    public void Update()
    {
        // itemChilds must be at least as long as items and in the same order, because index i
        // pairs them.
        for (int i = 0; i < items.Count; i++)
        {
            if (itemChilds[i].activeSelf)
            {
                // The content offset is added to the item's local x so the test uses the item's
                // position inside the viewport.
                if (items[i].transform.localPosition.x + Grid.transform.localPosition.x + checkOffset < edge.x)
                {
                    itemChilds[i].SetActive(false);
                }else if (items[i].transform.localPosition.x + Grid.transform.localPosition.x + checkOffset > edge.y)
                {
                    itemChilds[i].SetActive(false);
                }
            }
            else if(!itemChilds[i].activeSelf && items[i].transform.localPosition.x + Grid.transform.localPosition.x + checkOffset >= edge.x && items[i].transform.localPosition.x + Grid.transform.localPosition.x + checkOffset <= edge.y)
            {
                itemChilds[i].SetActive(true);
            }
        }
    }
}
