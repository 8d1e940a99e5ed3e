using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// The daily deals section. It holds the goods tiles, the countdown and the limited refresh button.
/// </summary>
public class WndItemDailyShop : MonoBehaviour
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtCountdown;

    public Transform tranGrid;
    public GameObject btnRefresh;
    public TextMeshProUGUI txtRefresh;

    private List<WndItemDailyGoods2> goods;

    private void Start()
    {
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
        CommonFunction.SetButtonClick(btnRefresh, RefreshOnClick);
    }

    public void OnDestroy()
    {
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
    }

    /// <summary>
    /// This section is hidden until chests are unlocked. The tiles are collected from the grid
    /// once, and the first one is the template for any extras.
    /// </summary>
    public void SetData()
    {
        if (BasePrefData<PlayerData>.Instance.IsUnLockChest)
        {
            if (goods == null)
            {
                goods = new List<WndItemDailyGoods2>(tranGrid.GetComponentsInChildren<WndItemDailyGoods2>());
            }
            this.RefreshData();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public void SetLocalText()
    {
        SingletonManager.Ins.OnGetNetWebTimeStamp(Countdown, false);
        CommonFunction.SetTxt(txtTitle, 2187);
        CommonFunction.SetTxt(txtRefresh, 2189, BasePrefData<DailyShopData>.Instance.Count, DailyShopData.RefreshCount);
    }

    public void RefreshLocalText()
    {
        // Nothing is refreshed until SetData has filled the goods list.
        if (goods == null)
        {
            return;
        }
        foreach (var item in goods)
        {
            item.RefreshLocalText();
        }
        SetLocalText();
    }

    public void Countdown (long dt)
    {
        // Counts the seconds until the next midnight at UTC+8. For example dt = 0 is 08:00 there,
        // which gives 16 * 3600 = 57600 seconds left.
        int remain = 24 * 3600 - ((int)(dt % (24 * 3600)) + 8 * 3600) % (24 * 3600);
        CommonFunction.SetTxt(txtCountdown, 2188, CommonFunction.ParseSecondsToString(remain));
    }

    public void RefreshData()
    {
        if (goods == null)
        {
            return;
        }
        List<DailyShopData.Info> data = BasePrefData<DailyShopData>.Instance.Data;
        // Existing tiles are reused in order and clones are added when there is more data than
        // tiles. Extra tiles beyond the data are left as they are.
        for (int i = 0; i < data.Count; i++)
        {
            WndItemDailyGoods2 item = GetWndItem(i);
            item.SetData(data[i]);
        }
        this.SetLocalText();
    }

    private WndItemDailyGoods2 GetWndItem(int index)
    {
        if (index < goods.Count)
        {
            return goods[index];
        }
        else
        {
            // Cloning goods[0] requires at least one tile in the grid.
            WndItemDailyGoods2 newItem = GameObject.Instantiate<WndItemDailyGoods2>(goods[0]);
            newItem.transform.SetParent(tranGrid, false);
            goods.Add(newItem);
            return newItem;
        }
    }

    private void RefreshOnClick(object obj)
    {
        // With no refreshes left, only the hint is shown. Otherwise one refresh is used up, and if
        // there is a diamond cost it is used only after that cost succeeds.
        if (BasePrefData<DailyShopData>.Instance.Count == 0)
        {
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(2190);
        }
        else
        {
            var cost  = btnRefresh.GetComponent<DiamondCostMono>();
            if (cost != null)
            {
                cost.Procressing(() =>
                {
                    BasePrefData<DailyShopData>.Instance.Count--;
                    BasePrefData<DailyShopData>.Instance.Refresh();
                    this.RefreshData();
                }, "刷新每日精选");
            }
            else
            {
                BasePrefData<DailyShopData>.Instance.Count--;
                BasePrefData<DailyShopData>.Instance.Refresh();
                this.RefreshData();
            }
        }
    }
}
