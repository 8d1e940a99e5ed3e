using System;
using System.Collections.Generic;
using System.Linq;
using Coffee.UIEffects;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tile for one chest offer: title, reward or cost, a cooldown mask that greys the tile out,
/// free-try count, and a cost icon that swaps between a key and gems.
/// </summary>
public class WndItemTreasureChest : BaseWndItem<WndItemTreasureChestMono>
{
    private string iconKey;
    private Func<bool> FuncCheckKey;
    private int langTitle;
    private int langDesc;
    private int langCountDown;
    private int countDown;
    private int langFree;
    private bool isGray;
    private List<Transform> lstIgnore;
    private List<Image> lstImage;
    public Action OpenEvent
    {
        set => mono.goBtnOpen.SetClickEvent(value);
    }

    public Action AdOpenEvent
    {
        set => mono.goBtnAdOpen.SetClickEvent(value);
    }

    public int Diamond { get; private set; }
    /// <summary>
    /// Language ids for the ad and open button labels; RefreshLocalText reads them again on every
    /// language change.
    /// </summary>
    private int langAdOpen = 2010;

    private int langOpen = 2012;

    public WndItemTreasureChest(WndItemTreasureChestMono _mono) : base(_mono)
    {
    }

    /// <summary>
    /// Re-reads every text from the stored language ids, so SetData must have stored them first.
    /// </summary>
    public void RefreshLocalText()
    {
        CommonFunction.SetTxt(mono.txtTitle,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(langTitle));
        // Only the overload that takes a description sets langDesc, so that layout gets the
        // cooldown formatted as a time string; otherwise the raw seconds go into the template.
        if (langDesc > 0)
        {
            CommonFunction.SetTxt(mono.txtDesc,
                BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance
                    .Get(langDesc)
                    .ClearSpace());
            CommonFunction.SetTxt(mono.txtCountDown,
                BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance
                    .Get(langCountDown, CommonFunction.ParseSecondsToString(countDown)).ClearSpace());
        }
        else
            CommonFunction.SetTxt(mono.txtCountDown,
                BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(langCountDown, countDown));

        CommonFunction.SetTxt(mono.txtAdOpen,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(langAdOpen));
        CommonFunction.SetTxt(mono.txtOpen, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(langOpen));
    }

    /// <summary>
    /// Overload without a description or key cost; get is shown as the reward and kept in Diamond.
    /// </summary>
    public void SetData(int title, int get, int cooldownTip, int cooldownSec, int freeTip, int freeCount)
    {
        this.Diamond = get;
        CommonFunction.SetTxt(mono.txtGet, get.ToString());
        mono.goCountDownMask.SetVisible(cooldownSec > 0);
        SetGray(mono.goCountDownMask, cooldownSec > 0);
        CommonFunction.SetTxt(mono.txtResidual,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(freeTip, freeCount));

        langTitle = title;
        langCountDown = cooldownTip;
        countDown = cooldownSec;
        langFree = freeTip;
        RefreshLocalText();
    }

    /// <summary>
    /// Overload with a description; Diamond holds the gem cost that RefreshKeyState shows when no
    /// key is held.
    /// </summary>
    public void SetData(int title, int desc, int cost, int cooldownTip, int cooldownSec, int freeTip, int freeCount)
    {
        this.Diamond = cost;
        langDesc = desc;
        mono.goCountDownMask.SetVisible(cooldownSec > 0);
        SetGray(mono.goCountDownMask, cooldownSec > 0);

        CommonFunction.SetTxt(mono.txtResidual,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(freeTip, freeCount));
        mono.goTipFree.SetVisible(freeCount > 0);
        CommonFunction.SetTxt(mono.txtTipFree, freeCount.ToString());
        // At zero or below the cost text keeps its previous value, although RefreshKeyState just
        // below overwrites it whenever a key check is set.
        if (cost > 0)
            CommonFunction.SetTxt(mono.txtCost, cost.ToString());
        langTitle = title;
        langCountDown = cooldownTip;
        countDown = cooldownSec;
        langFree = freeTip;

        RefreshLocalText();
        // Does nothing until SetKeyData has supplied a check, so call SetKeyData before this
        // overload.
        RefreshKeyState();
    }

    public void SetKeyData(string keyName, Func<bool> func)
    {
        iconKey = keyName;
        FuncCheckKey = func;
    }

    /// <summary>
    /// Called each tick or after a purchase; an empty countdown text when cooldownSec is zero or
    /// less keeps a stale time from showing.
    /// </summary>
    public void RefreshState(int cooldownSec, int freeCount)
    {
        mono.goCountDownMask.SetVisible(cooldownSec > 0);
        CommonFunction.SetTxt(mono.txtCountDown,
            cooldownSec > 0
                ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance
                    .Get(langCountDown, CommonFunction.ParseSecondsToString(cooldownSec)).ClearSpace()
                : string.Empty);
        SetGray(mono.goCountDownMask, cooldownSec > 0);

        CommonFunction.SetTxt(mono.txtResidual,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(langFree, freeCount));

        // goTipFree may be absent in some tile layouts, so it is checked here.
        if (mono.goTipFree)
        {
            mono.goTipFree.SetVisible(freeCount > 0 );
            CommonFunction.SetTxt(mono.txtTipFree, freeCount.ToString());
        }
    }

    public void RefreshKeyState()
    {
        if (FuncCheckKey != null)
        {
            RefreshKeyState(FuncCheckKey());
        }
    }

    /// <summary>
    /// Holding a key makes the cost one key; without one, the stored Diamond amount is shown with
    /// the gem icon.
    /// </summary>
    private void RefreshKeyState(bool haveKey)
    {
        if (haveKey)
        {
            mono.imgCost.SetSprite("Main_Atlas", iconKey);
            CommonFunction.SetTxt(mono.txtCost, "1");
        }
        else
        {
            mono.imgCost.SetSprite("Main_Atlas", "Icon_Diamond");
            CommonFunction.SetTxt(mono.txtCost, Diamond.ToString());
        }
    }

    public void RefreshGuarantState(int lang, params object[] _arg)
    {
        CommonFunction.SetTxt(mono.txtGuarant,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(lang, _arg).ClearSpace());
    }

    /// <summary>
    /// The children of ignore stay coloured and clickable while the rest greys out and stops taking
    /// raycasts.
    /// </summary>
    void SetGray(GameObject ignore, bool enable)
    {
        if (mono.goCountDownMask == null)
            return;
        // Tiles that have both the open and the ad-open button are never greyed.
        if (mono.goBtnAdOpen != null && mono.goBtnOpen != null)
            return;
        // The ignore and image lists are built once on the first call, so images added later are
        // never greyed.
        if (lstIgnore == null)
        {
            lstIgnore = new List<Transform>(ignore.GetComponentsInChildren<Transform>());
        }

        if (lstImage == null)
        {
            lstImage = new List<Image>();
            Image[] imgs = mono.GetComponentsInChildren<Image>();
            foreach (var img in imgs)
            {
                if (!lstIgnore.Contains(img.transform))
                    lstImage.Add(img);
            }
        }

        // Only runs on a state change; each image must carry a UIEffect for this to work.
        if (isGray != enable)
        {
            isGray = enable;
            foreach (var img in lstImage)
            {
                var effect = img.FindComponent<UIEffect>();
                effect.effectMode = EffectMode.Grayscale;
                effect.effectFactor = enable ? 1 : 0;
                img.raycastTarget = !enable;
            }
        }
    }
}
