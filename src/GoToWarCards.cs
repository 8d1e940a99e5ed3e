using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Holds the eight battle slots, indexed 0 to 7.
/// </summary>
public class GoToWarCards : MonoBehaviour
{
    protected List<GoToWarCardItem> items = new List<GoToWarCardItem>();

    public List<GoToWarCardItem> Items
    {
        get { return items; }
    }

    /// <summary>
    /// Destroys all existing slots and rebuilds all eight, so every slot rereads its saved data.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < items.Count; i++)
        {
            Destroy(items[i].gameObject);
        }

        items.Clear();

        for (int i = 0; i < 8; i++)
        {
            GoToWarCardItem item = CreateItem();
            item.SetData(i, this);
            items.Add(item);
        }
    }

    GoToWarCardItem CreateItem()
    {
        GoToWarCardItem item = Instantiate(Loader.Get<GameObject>("Prefab/UI/GoToWarCardItem")).GetComponent<GoToWarCardItem>();
        item.SetParent(transform, true);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        return item;
    }

    public void RefreshOneItem(int cardId)
    {
        GoToWarCardItem item = items.Find((o) => { return o.Data != null && o.Data.CardId == cardId; });
        if (item == null)
        {
            return;
        }

        item.RefresuUI();
    }

    public void RemoveItem(int index)
    {
        items[index].SetData(index, this);
    }

    public void AddItem(int index)
    {
        // An index at or beyond the last slot triggers a full rebuild before refreshing.
        if (items.Count - 1 <= index)
        {
            Init();
        }

        items[index].SetData(index, this);
    }
}
