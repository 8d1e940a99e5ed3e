using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Talent screen: gold or a rewarded ad buys one random talent level, shown by a roulette highlight
/// and then a result popup.
/// </summary>
public class WndTalent : BaseWndSingleton<WndTalent, WndTalentMono>
{
    public List<WndItemTalent> wndItems;
    public GameObject blockCanvas;
    private readonly int LearnCost = 500;
    private List<int> values;

    public override void OnInit(WndTalentMono _T2)
    {
        base.OnInit(_T2);

        wndItems = new List<WndItemTalent>(mono.gridTalent.GetComponentsInChildren<WndItemTalent>());
        CommonFunction.SetButtonClick(mono.btnUpgrade, (obj) => { UpgradeOnClick(false); });
        CommonFunction.SetButtonClick(mono.btnAdUpgrade, (obj) => { UpgradeOnClick(true); });
        CommonFunction.SetButtonClick(mono.goDock, (obj) => { ItemOnClick(null); });

        // A full-screen raycast blocker at sorting order 380 swallows input while the roulette
        // runs; it is hidden again in the result popup's close callback.
        if (blockCanvas == null)
        {
            blockCanvas = new GameObject("blockCanvas");
            blockCanvas.transform.SetParent(mono.transform.parent);
            blockCanvas.transform.localPosition = Vector3.zero;
            blockCanvas.transform.localScale = Vector3.one;
            blockCanvas.AddComponent<NoDrawingRayCast>();
            Canvas canvas = blockCanvas.AddComponent<Canvas>();
            blockCanvas.AddComponent<GraphicRaycaster>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = 380;
            RectTransform rect = blockCanvas.transform as RectTransform;
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 1080);
            rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 1920);
            blockCanvas.SetActive(false);
        }
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
        Messenger.AddListener("RefreshCurrency", RefreshCostText);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
        Messenger.RemoveListener("RefreshCurrency", RefreshCostText);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        RefreshLocalText();
    }

    public void OnMdiSelected(bool value)
    {
        ItemOnClick(null);
    }

    void RefreshLocalText()
    {
        List<TalentEffectData> effects = BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>.Instance.refList;
        for (int i = 0; i < effects.Count; i++)
        {
            GetWndItem(i).SetData(effects[i], ItemOnClick);
            GetWndItem(i).Selected = false;
        }

        CommonFunction.SetTxt(mono.txtTitle, 2180);
        CommonFunction.SetTxt(mono.txtDesc, 2181);
        RefreshStatus();
        CommonFunction.SetTxt(mono.txtUpgrade, 2183);
        CommonFunction.SetTxt(mono.txtAdUpgrade, 2184);
    }

    void ItemOnClick(object obj)
    {
        if (obj == null)
        {
            mono.goDetail.SetVisible(false);
            return;
        }

        // Talent ids are 1-based while cells are 0-based, hence index - 1.
        int index = (int)obj;
        Vector3 localPos = GetWndItem(index - 1).transform.localPosition;
        mono.goDetail.transform.localPosition = localPos;
        mono.goDetail.SetVisible(true);
        TalentData.Info info = BasePrefData<TalentData>.Instance.GetInfo(index);
        if (info == null || info.Level == 0)
        {
            CommonFunction.SetTxt(mono.txtDetail, 1006);
            return;
        }

        TalentEffectData data = BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>.Instance.Get(index);
        CommonFunction.SetTxt(mono.txtDetail, data.GetDescriptionByLevel(info.Level));
    }

    /// <summary>
    /// Clones cell 0 when the index runs past the existing cells, so wndItems must hold at least
    /// one cell.
    /// </summary>
    WndItemTalent GetWndItem(int index)
    {
        if (index < wndItems.Count)
        {
            return wndItems[index];
        }

        // 不够就create
        WndItemTalent item = GameObject.Instantiate(wndItems[0]);
        item.transform.SetParent(mono.gridTalent, false);
        wndItems.Add(item);
        return item;
    }

    void RefreshStatus()
    {
        // Upgrades are capped at the next multiple of 5 of the player level: player level 7 gives
        // a cap of 10, and level 10 gives 10.
        int nextLv = Mathf.CeilToInt(BasePrefData<PlayerData>.Instance.Level / 5f) * 5;
        bool faraway = BasePrefData<TalentData>.Instance.Level < nextLv;
        CommonFunction.SetTxt(mono.txtStatus, 2182, BasePrefData<TalentData>.Instance.Level);
        mono.btnUpgrade.SetVisible(faraway);
        // The ad button appears only when the next talent level is a multiple of 5, for example
        // going from 4 to 5.
        mono.btnAdUpgrade.SetVisible(faraway && (BasePrefData<TalentData>.Instance.Level + 1) % 5 == 0);
        if (faraway)
        {
            CommonFunction.SetTxt(mono.txtLockStatus, string.Empty);
            RefreshCostText();
        }
        else
        {
            CommonFunction.SetTxt(mono.txtLockStatus, 2185, nextLv);
            Messenger<string>.Broadcast("RefreshRedDot_TALENT", string.Empty);
        }
    }

    void RefreshCostText()
    {
        // The cost grows linearly: 500 × (level + 1), so level 0 costs 500 and level 3 costs 2000.
        int requireGold = LearnCost * (BasePrefData<TalentData>.Instance.Level + 1);
        mono.txtCost.text = requireGold.ToString();
        bool sufficient = CommonFunction.CanBuyByGD(requireGold);
        mono.txtCost.color = sufficient ? Color.white : CommonFunction.colorRed;
        if (mono.btnUpgrade.activeSelf)
        {
            Messenger<string>.Broadcast("RefreshRedDot_TALENT", sufficient ? "↑" : string.Empty);
        }
    }

    public void UpgradeTalent()
    {
        blockCanvas.SetActive(true);
        mono.StartCoroutine(IE_UpgradeTalent());
    }

    IEnumerator IE_UpgradeTalent()
    {
        // The upgrade is applied before the animation starts. The very first level always goes to
        // talent 1; later levels pick a random cell, 1-based.
        int learnId = BasePrefData<TalentData>.Instance.Level == 0 ? 1 : RandomTool.Range(0, wndItems.Count) + 1;
        BasePrefData<TalentData>.Instance.Upgrade(learnId);
        RefreshStatus();

        int lastIndex = 0;
        RandomValue(ref lastIndex);
        this.GetWndItem(lastIndex).Selected = true;
        // Roulette: 5 steps of 0.3 s, then 10 of 0.1 s, then 5 slowing steps of 0.1 to 0.3 s. The
        // highlight is only for show and never decides the result.
        for (int i = 0; i < 15; i++)
        {
            yield return new WaitForSeconds(i < 5 ? 0.3f : 0.1f);
            GetWndItem(lastIndex).Selected = false;
            RandomValue(ref lastIndex);
            GetWndItem(lastIndex).Selected = true;
        }

        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(0.1f + 0.05f * i);
            GetWndItem(lastIndex).Selected = false;
            RandomValue(ref lastIndex);
            GetWndItem(lastIndex).Selected = true;
        }

        yield return new WaitForSeconds(0.2f);
        GetWndItem(lastIndex).Selected = false;
        WndItemTalent wndItem = GetWndItem(learnId - 1);
        wndItem.Selected = true;
        // Blinks the chosen cell three times, in 0.15 s steps, before the result popup opens.
        for (int i = 0; i < 6; ++i)
        {
            yield return new WaitForSeconds(0.15f);
            wndItem.Selected = (i % 2 == 1);
        }
        yield return new WaitForSeconds(0.15f);
        wndItem.Selected = false;

        BaseWndSingleton<WndTalentResult, WndTalentResultMono>.Instance.Show(
            learnId,
            this.GetWndItem(learnId - 1).imgIcon.sprite,
            (int id) => { GetWndItem(id - 1).SetData(id); blockCanvas.SetActive(false); });
    }

    /// <summary>
    /// Picks a random cell different from the current one, so the highlight always moves. This
    /// needs at least two cells.
    /// </summary>
    void RandomValue(ref int value)
    {
        if (this.values == null)
        {
            this.values = new List<int>();
        }
        else
        {
            this.values.Clear();
        }

        for (int i = 0; i < wndItems.Count; ++i)
        {
            this.values.Add(i);
        }

        this.values.Remove(value);
        value = values[RandomTool.Range(0, values.Count)];
    }

    public void UpgradeOnClick(bool free)
    {
        if (free)
        {
            AdsManager.instance.ShowRewardVideo(ADType.Ads_Talent, new Callback(UpgradeTalent));
        }
        else
        {
            int requireGold = LearnCost * (BasePrefData<TalentData>.Instance.Level + 1);
            if (CommonFunction.CanBuyByGD(requireGold))
            {
                CommonFunction.ProcessingPlayerGold(requireGold, false, Vector3.zero, UpgradeTalent, "WndTalent", false);
            }
            else
            {
                // The shortfall is converted to diamonds and rounded up; once the exchange is
                // done, the gold purchase is tried again.
                long ex = requireGold - BasePrefData<PlayerData>.Instance.Gold;
                BaseWndSingleton<WndCurrencyExchange, WndCurrencyExchangeMono>.Instance.Show(
                    Mathf.CeilToInt((float)ex / CommonFunction.Diamond2Gold), () => { UpgradeOnClick(false); });
            }
        }
    }
}
