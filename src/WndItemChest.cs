using UnityEngine;
using TMPro;

/// <summary>
/// Chest block of the shop: a key or gem opening, a key state and a guarantee counter.
/// </summary>
public class WndItemChest : MonoBehaviour
{
    
    [Space]
    public GameObject goRootChest; // 宝箱模块根节点
    
    public TextMeshProUGUI txtTitleBox; // 普通宝箱
    public GameObject goChest;
    public WndItemTreasureChestMono chestFreeMono; // 宝箱1
    public WndItemTreasureChestMono chestNormalMono; // 宝箱2
    public WndItemTreasureChestMono chestEpicMono;// 宝箱3
    
    public GameObject goChestIAP;
    public WndItemTreasureChestMono chestNormalIAPMono;
    public WndItemTreasureChestMono chestEpicIAPMono;
    public WndItemTreasureChestMono chestEpicIAP_Ten;
    public TMPro.TextMeshProUGUI txtOriginal;

    //  宝箱
    private WndItemTreasureChest chestFree; // 宝箱1
    private WndItemTreasureChest chestNormal; // 宝箱2
    private WndItemTreasureChest chestEpic;// 宝箱3
    private WndItemTreasureChest chestEpicTen;// 宝箱十连
    private WndAdShop manager;
    public void Start()
    {
        if (goChestIAP)
        {
            // Kept hidden until it is switched on elsewhere.
            goChestIAP.SetActive(false); // 先隐藏，等服务器添加再激活，不然礼包里面没有英雄碎片会报错。
        }
        // 装包
        chestFree = new WndItemTreasureChest(chestFreeMono);
        // 免费广告
        chestFree.AdOpenEvent = FreeChestOnClick;
        chestNormal = new WndItemTreasureChest(chestNormalMono);

        chestNormal.OpenEvent = NormalChestOnClick;
        // The key check decides whether the chest shows a key cost or a gem cost.
        chestNormal.SetKeyData("Icon_Key_1", HaveNormalChestKey);
        chestEpic = new WndItemTreasureChest(chestEpicMono);
        chestEpic.AdOpenEvent = FreeEpicChestOnClick;
        chestEpic.OpenEvent = EpicChestOnClick;
        chestEpic.SetKeyData("Icon_Key_2", HaveEpicChestKey);
        
        // Listeners are added in Start and removed in OnDestroy, so they live as long as this
        // object.
        AddListener();
    }

    public void OnDestroy()
    {
        RemoveListener();
    }
    
    protected void AddListener()
    {
        Messenger.AddListener(MessengerEvent.RefreshLocalText, RefreshLocalText);
        Messenger<int>.AddListener(MessengerEvent.RefreshKeyState, RefreshKeyState);
        Messenger.AddListener(MessengerEvent.RefreshGuarantState, RefreshGuarantState);
    }
    protected void RemoveListener()
    {
        Messenger.RemoveListener(MessengerEvent.RefreshLocalText, RefreshLocalText);
        Messenger<int>.RemoveListener(MessengerEvent.RefreshKeyState, RefreshKeyState);
        Messenger.RemoveListener(MessengerEvent.RefreshGuarantState, RefreshGuarantState);
    }
    private void RefreshLocalText()
    {
        // 多语言  宝箱
        CommonFunction.SetTxt(txtTitleBox, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get((int)TextId.NormalChest));
        // chest box
        chestFree.RefreshLocalText();
        chestNormal.RefreshLocalText();
        chestEpic.RefreshLocalText();
    }
    
    /// <summary>
    /// 刷新宝箱状态
    /// </summary>
    /// <param name="dt">UTCTime</param>
    public void RefreshChestState(long dt)
    {
    }

    
    private bool IsNextDay(long now, long openTime)
    {
        return CommonFunction.GetDays(now,openTime) >= 1;
    }
    private void RefreshState(WndItemTreasureChest chest, long dt, int freeCount, long openTime, int coolTime)
    {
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
    /// 钻石宝箱
    /// </summary>
    public void RefreshEpicState(long dt, long openTime, int coolTime)
    {
    }
    /// <summary>
    /// 免费宝箱
    /// </summary>
    private void FreeChestOnClick()
    {
    }
    private void NormalChestOnClick()
    {
    }
    private bool HaveNormalChestKey()
    {
        return BasePrefData<PlayerData>.Instance.ChestKey_1 > 0;
    }
    private void FreeEpicChestOnClick()
    {
    }
    /// <summary>
    /// A key is used first; without one, the gem price is charged and the chest opens only once the
    /// charge goes through.
    /// </summary>
    private void EpicChestOnClick()
    {
        if (HaveEpicChestKey())
        {
            BaseWndSingleton<WndChestReward, WndChestRewardMono>.Instance.OpenChestByKey(2, true);
        }
        else
        {
            CommonFunction.ProcessingPlayerCT(chestEpic.Diamond, false, Vector3.zero,
                () => { BaseWndSingleton<WndChestReward, WndChestRewardMono>.Instance.OpenChest(2, chestEpic.Diamond, 1, false); }, true, "WndItemChest");
        }
    }
    private bool HaveEpicChestKey()
    {
        return BasePrefData<PlayerData>.Instance.ChestKey_2 > 0;
    }

    /// <summary>
    /// Only the chest that matches the key type in the event is refreshed.
    /// </summary>
    private void RefreshKeyState(int key)
    {
        if (chestEpic != null)
        {
            if (key == (int)ChestType.CardChest)
            {
                chestEpic.RefreshKeyState();
            }
        }
        if (chestNormal != null)
        {
            if (key == (int)ChestType.ItemChest)
            {
                chestNormal.RefreshKeyState();
            }
        }
    }

    private void RefreshGuarantState()
    {
        chestEpic.RefreshGuarantState(2148, BasePrefData<PlayerData>.Instance.EpicChestGuarant);
        // chestEpicTen is never assigned in Start, so it is refreshed only when it has been set.
        if (chestEpicTen != null)
        {
            chestEpicTen.RefreshGuarantState(2150);
        }
    }

    private void NormalChestFreeOpen()
    {
        // Free daily opens are used before keys; in both cases a reward video must finish first.
        if (BasePrefData<PlayerData>.Instance.FreeGoldChestCount > 0)
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Shop_FreeDiamond, delegate
                {
                     SingletonManager.Ins.OnGetNetWebTimeStamp((dt) =>
                    {
                        BasePrefData<PlayerData>.Instance.FreeGoldChestCount--;
                        BasePrefData<PlayerData>.Instance.FreeGoldChestTime = dt;
                        BaseWndSingleton<WndChestReward, WndChestRewardMono>.Instance.OpenChest(1, chestNormal.Diamond,
                            1, true);
                        manager.RefreshChestState();
                    });
                }
            );
        }
        else if (BasePrefData<PlayerData>.Instance.ChestKey_1 > 0)
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Shop_FreeDiamond, delegate
                {
                     SingletonManager.Ins.OnGetNetWebTimeStamp((dt) =>
                    {
                        BaseWndSingleton<WndChestReward, WndChestRewardMono>.Instance.OpenChestByKey(1, false);
                        manager.RefreshChestState();
                    });
                }
            );
        }
    }

    private void NormalChestOpen()
    {
        CommonFunction.ProcessingPlayerCT(chestNormal.Diamond, false, Vector3.zero,
            () => { BaseWndSingleton<WndChestReward, WndChestRewardMono>.Instance.OpenChest(1, chestNormal.Diamond, 1, false); }, true, "WndItemChest");
    }

    private void EpicChestTenOpen()
    {
        CommonFunction.ProcessingPlayerCT(chestEpicTen.Diamond, false, Vector3.zero,
            () => { BaseWndSingleton<WndChestReward, WndChestRewardMono>.Instance.OpenChest_Ten(2); }, true, "WndItemChest");
    }
    /// <summary>
    /// This hides the whole chest block and does not keep the manager passed in.
    /// </summary>
    public void SetData(WndAdShop manager)
    {
        goRootChest.gameObject.SetActive(false);
    }
}
