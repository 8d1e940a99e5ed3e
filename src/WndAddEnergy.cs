using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Energy purchase panel: gems with a daily limit that raises the price, or rewarded ads with a
/// daily count.
/// </summary>
public class WndAddEnergy : BaseWndSingleton<WndAddEnergy, WndAddEnergyMono>
{
    /// <summary>
    /// Energy granted per ad watched and per gem purchase.
    /// </summary>
    const int ByVideo = 5;

    const int ByDiamond = 50;

    /// <summary>
    /// Current gem price; RefreshUI replaces it from CanBuyCostDiamonds using the purchases left
    /// today.
    /// </summary>
    int DiamondCast = 100;

    private Timer timer;
    private int remindCount;

    /// <summary>
    /// Purchases left today mapped to price: 5 left costs 50, the last one costs 600.
    /// </summary>
    public Dictionary<int, int> CanBuyCostDiamonds = new Dictionary<int, int>()
    {
        {5 , 50},
        {4, 100},
        {3, 200},
        {2, 400},
        {1, 600},
    };

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener("RefreshCurrency", RefreshUI);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger.RemoveListener("RefreshCurrency", RefreshUI);
    }

    public override void OnInit(WndAddEnergyMono _T2)
    {
        base.OnInit(_T2);

        CommonFunction.SetButtonClick(mono.goClose, obj => { OnClose(); });

        CommonFunction.SetButtonClick(mono.btnDiamond, obj =>
        {
            // The price is checked before asking for confirmation, and the hint shows the player's
            // current gem balance.
            if (BasePrefData<PlayerData>.Instance.Diamond < DiamondCast)
            {
                BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(
                    string.Format(
                        BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40037),
                        BasePrefData<PlayerData>.Instance.Diamond));
                AudioManager.Instance.PlaySound(AudioManager.Sound_Fail);
                return;
            }

            AudioManager.Instance.PlaySound(AudioManager.Sound_Click);
            BaseWndSingleton<WndNewConfirmation, WndNewConfirmationMono>.Instance.Show(
                BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2099, DiamondCast, ByDiamond),
                () =>
                {
                    // The purchase date, the count and the energy are only written inside the
                    // success callback, so a failed payment leaves the limit untouched.
                    CommonFunction.ProcessingPlayerCT(DiamondCast, false, Vector3.zero, () =>
                    {
                        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(
                            mono.btnDiamond.transform.position);
                        BasePrefData<PlayerData>.Instance.BuyEnergyDate =
                            CommonFunction.GetIntTime(System.DateTime.Now);
                        BasePrefData<PlayerData>.Instance.BuyEnergyCount++;
                        CommonFunction.ProcessingPlayerEnergy(ByDiamond, true, Vector3.zero);
                        RefreshUI();
                    });
                });
        });

        CommonFunction.SetButtonClick(mono.btnVideo, obj =>
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Common_Energy, () =>
            {
                // The ad reward waits for the network time, which is then stored as the start of
                // the daily ad window.
                SingletonManager.Ins.OnGetNetWebTimeStamp((dt) =>
                {
                    BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(mono.btnVideo.transform.position);
                    CommonFunction.ProcessingPlayerEnergy(ByVideo, true, Vector3.zero);
                    BasePrefData<PlayerData>.Instance.Energy_AdCount--;
                    BasePrefData<PlayerData>.Instance.EnergyAdCounter = dt;
                    RefreshUI();
                });
            });
        });

        CommonFunction.SetTxt(mono.txtVideoGet, "X" + ByVideo);
        CommonFunction.SetTxt(mono.txtDiamondGet, "X" + ByDiamond);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        RefreshUI();
    }

    /// <summary>
    /// Call GetCanBuyCount first, since it may reset the daily count before the price is looked up.
    /// </summary>
    void RefreshUI()
    {
        remindCount = GetCanBuyCount();
        if (CanBuyCostDiamonds.ContainsKey(remindCount))
        {
            DiamondCast = CanBuyCostDiamonds[remindCount];
        }

        if (BasePrefData<PlayerData>.Instance.Diamond >= DiamondCast)
        {
            mono.txtDiamondCast.color = Color.white;
        }
        else
        {
            mono.txtDiamondCast.color = Color.red;
        }

        mono.TxtRemindCount.text =
            string.Format(
                BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(800018),
                remindCount.ToString());

        if (remindCount == 0)
        {
            mono.btnDiamond.SetActive(false);
            mono.TxtCannotCost.gameObject.SetActive(true);
        }
        else
        {
            mono.btnDiamond.SetActive(true);
            mono.TxtCannotCost.gameObject.SetActive(false);
        }

        // A day or more after the last ad reward, the ad count is refilled to 4.
        if (CommonFunction.GetDays(CommonFunction.GetIntTime(System.DateTime.Now),
                BasePrefData<PlayerData>.Instance.EnergyAdCounter) >= 1)
        {
            BasePrefData<PlayerData>.Instance.Energy_AdCount = 4;
        }

        var cnt = BasePrefData<PlayerData>.Instance.Energy_AdCount;
        CommonFunction.SetTxt(mono.txtVideoCount, cnt.ToString());
        CommonFunction.SetTxt(mono.txtTitle,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2097));
        CommonFunction.SetTxt(mono.txtVideoTimes,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2098));
        CommonFunction.SetGray(mono.goVideo, cnt == 0);
        mono.goVideoCount.SetVisible(cnt > 0);
        CommonFunction.SetTxt(mono.txtDiamondCast, DiamondCast.ToString());
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Purchases left today: 5 on a new day (the stored count is reset too), otherwise 5 minus
    /// purchases made.
    /// </summary>
    public int GetCanBuyCount()
    {
        int result = 0;
        // Uses GetLongTime, while the stored date is written with GetIntTime.
        if (CommonFunction.GetDays(CommonFunction.GetLongTime(System.DateTime.Now),
                BasePrefData<PlayerData>.Instance.BuyEnergyDate) > 0)
        {
            result = 5;
            BasePrefData<PlayerData>.Instance.BuyEnergyCount = 0;
        }
        else
        {
            result = 5 - BasePrefData<PlayerData>.Instance.BuyEnergyCount;
        }

        return result;
    }
}
