using System;
using UnityEngine;

/// <summary>
/// Shop window controller: ad chest, gem-to-gold offers and daily deals, refreshed once a second
/// while open.
/// </summary>
public class WndAdShop : BaseWndSingleton<WndAdShop, WndAdShopMono>
{
    // 宝箱
    private WndItemTreasureChest chestDiamond;
    // 充值
    private WndItemDiamond2Gold item1;
    private WndItemDiamond2Gold item2;
    private WndItemDiamond2Gold item3;

    private Timer timer;

    private ChestPopPanel chestPopPanel;
    
    /// <summary>
    /// The popup is created on first use and parented under the main UI at unit scale and zero
    /// position.
    /// </summary>
    public ChestPopPanel ChestPopPanel
    {
        get
        {
            if (chestPopPanel == null)
            {
                chestPopPanel = UnityEngine.Object.Instantiate((GameObject)Loader.Get<GameObject>("Prefab/UI/ChestPopPanel")).GetComponent<ChestPopPanel>();
                chestPopPanel.transform.SetParent(MgrMainUI.Ins.transform);
                chestPopPanel.transform.localScale = UnityEngine.Vector3.one;
                chestPopPanel.transform.localPosition = UnityEngine.Vector3.zero;
                
            }
            return chestPopPanel;
        }
    }
    
    public override void OnInit(WndAdShopMono _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.goClose, (obj => { OnClose(); }));
        // 金币
        item1 = new WndItemDiamond2Gold(mono.goldItem1);
        item2 = new WndItemDiamond2Gold(mono.goldItem2);
        item3 = new WndItemDiamond2Gold(mono.goldItem3);
        // 1秒
        timer = Timer.AddTimer(1, "ShopTicker", true).OnCompleted(RefreshChestState);
        // 先暂停
        timer.IsPause = true;
        // 宝箱
        chestDiamond = new WndItemTreasureChest(mono.chestDiamond);
        chestDiamond.AdOpenEvent = DiamondChestOnClick;
    }

    protected override void AddListener()
    {
        Messenger.AddListener(MessengerEvent.RefreshLocalText, RefreshLocalText);
    }

    protected override void RemoveListener()
    {
        Messenger.RemoveListener(MessengerEvent.RefreshLocalText, RefreshLocalText);
    }

    private void RefreshLocalText()
    {
        // 充值
        CommonFunction.SetTxt(mono.txtTitleDiamond, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get((int)TextId.Diamond));
        CommonFunction.SetTxt(mono.txtTitleGold, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get((int)TextId.Gold));
        item1.RefreshLocalText();
        item2.RefreshLocalText();
        item3.RefreshLocalText();
        // chest box
        chestDiamond.RefreshLocalText();
    }

    public override void OnOpen()
    {
        base.OnOpen();
        chestDiamond.SetData(2000, 40, 2003, 120, 2001, BasePrefData<PlayerData>.Instance.DiamondChestCount);
        item1.SetData(1440, 2014, 60);
        item2.SetData(4320, 2015, 200);
        item3.SetData(12960, 2016, 500);
        // 2023-10-31 老玩家重新进来时需要解锁。
        BasePrefData<PlayerData>.Instance.IsUnLockChest = true;
        mono.dailyShop.SetData();
        // 宝箱
        mono.WndItemChest.SetData(this);
        // 宝箱掉落池
        mono.ChestPanel.SetData();
        RefreshLocalText();
        RefreshChestState();
        // Unpaused last, after the first refresh, so the ticks never find unset data.
        timer.IsPause = false;
    }

    /// <summary>
    /// Reads the network time, then resets the daily allowances, chest countdown and daily deals
    /// from it.
    /// </summary>
    public void RefreshChestState()
    {
        if (wnd == null)
        {
            Timer.DelTimer(timer); // 在多面板的环境下,有可能窗口关闭后计时器没有被删除掉
            return;
        }
        SingletonManager.Ins.OnGetNetWebTimeStamp((dt) =>
        {
            // 解锁免费（银）宝箱
            if (BasePrefData<PlayerData>.Instance.DiamondChestCount < 5 && IsNextDay(dt, BasePrefData<PlayerData>.Instance.DiamondChestTime))
            {
                BasePrefData<PlayerData>.Instance.DiamondChestCount = 5;
            }
            RefreshState(chestDiamond, dt, BasePrefData<PlayerData>.Instance.DiamondChestCount, BasePrefData<PlayerData>.Instance.DiamondChestTime, 120);
            if (BasePrefData<PlayerData>.Instance.FreeGoldChestCount < 5 && IsNextDay(dt, BasePrefData<PlayerData>.Instance.FreeGoldChestTime))
            {
                BasePrefData<PlayerData>.Instance.FreeGoldChestCount = 5;
            }
            mono.WndItemChest.RefreshChestState(dt);
            mono.WndItemChest.RefreshEpicState(dt, BasePrefData<PlayerData>.Instance.EpicChestTime, 60 * 60 * 24 * 3);
            // ======= start 每日特惠
            if (BasePrefData<DailyShopData>.Instance.IsTimeOut(dt))
            {
                mono.dailyShop.RefreshData();
            }
            mono.dailyShop.Countdown(dt);
            // ======= end 每日特惠
        });
    }

    private bool IsNextDay(long now, long openTime)
    {
        return CommonFunction.GetDays(now,openTime) >= 1;
    }

    private void RefreshState(WndItemTreasureChest chest, long dt, int freeCount, long openTime, int coolTime)
    {
        // Seconds left in the cooldown, 0 once it has passed. Example: opened 50 s ago with a 120
        // s cooldown shows 70.
        long countdown = dt - openTime;
        if (countdown >= coolTime)
        {
            countdown = 0;
        }
        else
        {
            countdown = coolTime - countdown;
        }
        chest.RefreshState((int)countdown, freeCount);
    }
    /// <summary>
    /// 增加一个宝箱按钮事件
    /// </summary>
    private void DiamondChestOnClick()
    {
        if (BasePrefData<PlayerData>.Instance.DiamondChestCount <= 0)
        {
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show((int)TextId.NoAD);
            return;
        }
        // One allowance is spent and the time stamped only after the reward video completes, using
        // network time.
        AdsManager.instance.ShowRewardVideo(ADType.Ads_Shop_FreeChestSilver, new Callback(() =>
        {
            SingletonManager.Ins.OnGetNetWebTimeStamp((dt) => {
                BasePrefData<PlayerData>.Instance.DiamondChestCount--;
                BasePrefData<PlayerData>.Instance.DiamondChestTime = dt;
                BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance
                    .SetUIFXPos(mono.chestDiamond.transform.position, false);
                CommonFunction.ProcessingPlayerCT(chestDiamond.Diamond, true, Vector3.zero, null, true, "WndAdShop"); // CT
                RefreshChestState();
            });
        }));
    }
}
