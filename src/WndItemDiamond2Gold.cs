using System.Collections.Generic;
using System;
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

public class WndItemDiamond2GoldMono : MonoBehaviour
{
    public TextMeshProUGUI txtGold;
    public TextMeshProUGUI txtDesc;
    public TextMeshProUGUI txtDiamond;
    public GameObject goBtn;
}

/// <summary>
/// One diamond-to-gold exchange offer. The diamond amount is taken and the gold is added only after
/// the player confirms.
/// </summary>
public class WndItemDiamond2Gold : BaseWndItem<WndItemDiamond2GoldMono>
{
    private int intLang;
    private int intDiamond;
    private int intGold;

    private ChestRewardPanel chestRewardPanel;

    public WndItemDiamond2Gold(WndItemDiamond2GoldMono _mono) : base(_mono)
    {
        CommonFunction.SetButtonClick(mono.goBtn, ItemOnClick);
    }

    public void RefreshLocalText()
    {
        CommonFunction.SetTxt(mono.txtDesc, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(intLang));
    }

    public void SetData(int gold, int lang, int diamond)
    {
        this.intLang = lang;
        this.intGold = gold;
        this.intDiamond = diamond;

        RefreshLocalText();

        CommonFunction.SetTxt(mono.txtGold, intGold.ToString());
        CommonFunction.SetTxt(mono.txtDiamond, intDiamond.ToString());
    }

    private void ItemOnClick(object obj)
    {
        BaseWndSingleton<WndNewConfirmation, WndNewConfirmationMono>.Instance.Show(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1203, intDiamond, intGold), new Callback(
            () =>
        {
            EventReportManager.Ins.Report(ReportType.Shop_DiamondToGold, intDiamond.ToString());
            // The gold is added only in the success callback of the diamond spend, so a failed
            // spend grants nothing.
            CommonFunction.ProcessingPlayerCT(intDiamond, false, mono.transform != null ? mono.transform.position : Vector3.zero, () =>
              {
                  BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(mono.transform.position, false);
                  CommonFunction.ProcessingPlayerGold(intGold, true, mono.transform != null ? mono.transform.position : Vector3.zero, null, "钻石兑换");
               
                  TapDBManager.Instance.OnEvent("商城兑换金币", new Dictionary<string, object>() { { "花费钻石数量", intDiamond.ToString() }, { "兑换金币数量", intGold.ToString() } });
              }, autoAuto: true, transaction: "兑换金币");
        }));
    }

    /// <summary>
    /// The panel is lazily created and re-parented under the ad shop root on every access, so
    /// scaling has to follow Open.
    /// </summary>
    public ChestRewardPanel ChestRewardPanel
    {
        get
        {
            if (chestRewardPanel == null)
            {
                chestRewardPanel = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/ChestRewardPanel")).GetComponent<ChestRewardPanel>();
            }
            chestRewardPanel.transform.SetParent(BaseWndSingleton<WndAdShop, WndAdShopMono>.Instance.mono.Root.transform);
            chestRewardPanel.transform.localScale = Vector3.one;
            chestRewardPanel.transform.localPosition = Vector3.zero;
            return chestRewardPanel;
        }
    }

    /// <summary>
    /// The panel is destroyed when it closes, so each reward builds a new one. Skill cards pass an
    /// id and a count, other rewards pass the amount alone.
    /// </summary>
    public void ShowRewardPanel(RewardData data)
    {
        List<int> reward = ValueParseTool.ToIntList(data.RewardParam, '_');
        System.Action callback = () =>
        {
            CommonFunction.AddNewReward(data, 1f, null, "宝石兑换");
            if (chestRewardPanel)
            {
                GameObject.Destroy(chestRewardPanel.gameObject);
                chestRewardPanel = null;
            }
        };
        if (data.RewardType == (int)RewardType.Card)
        {
            ChestRewardPanel.Open((RewardType)data.RewardType, reward[0], reward[1], callback, new Vector3(0, -270, 0), true);
            ChestRewardPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        else
        {
            ChestRewardPanel.Open((RewardType)data.RewardType, 0, reward[0], callback, new Vector3(0, -270, 0), true);
            ChestRewardPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
    }

}
