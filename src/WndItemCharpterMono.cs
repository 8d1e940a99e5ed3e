using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

/// <summary>
/// One chapter row in the level list: its state, rewards and energy cost.
/// </summary>
public class WndItemCharpterMono : MonoBehaviour
{
    public GameObject goContent;
    public Image imgContent;
    [Space]
    public Image imgChapter;
    public TextMeshProUGUI txtChapter;
    public TextMeshProUGUI txtState;
    public GameObject btnEnter;
    public TextMeshProUGUI txtEnter;
    [Space]
    public Transform tranRewards;
    public WndItemRewardMono rewardMono;

    //能量
    public TextMeshProUGUI TxtEnergyCost;

    /// <summary>
    /// Reward item views are pooled and reused across SetData calls; the extra ones are hidden, not
    /// destroyed.
    /// </summary>
    private List<RewardData> lstData = new List<RewardData>();
    private List<WndItemRewardMono> lstReward = new List<WndItemRewardMono>();
    private bool hasPass = false;

    protected LevelConfigData data;

    private void OnEnable()
    {
        Messenger.AddListener(MessengerEvent.RefreshCurrency, OnRefreshCurrency);
    }

    private void OnDisable()
    {
        Messenger.RemoveListener(MessengerEvent.RefreshCurrency, OnRefreshCurrency);
    }

    public void SetData(LevelConfigData data)
    {
        this.data = data;
        CommonFunction.SetTxt(txtEnter, 2038);
        CommonFunction.SetTxt(txtChapter, data.LocalName);

        // Chapters below the highest reached one count as passed; the highest one is playable but
        // not yet passed.
        var passed = BasePrefData<MapRoleData>.Instance.GetMaxChapterId();
        hasPass = (data.Level < passed);

        // Chapters above the highest reached one are locked and hide the enter button, unless the
        // config switch unlocks every chapter.
        if (passed < data.Level && !GameConfig.Instance.章节全解锁)
        {

            CommonFunction.SetTxt(txtState, 2032, data.Level);
            btnEnter.SetActive(false);
        }
        else
        {
            if (hasPass)
                CommonFunction.SetTxt(txtState, 1021);
            else
                CommonFunction.SetTxt(txtState, 2032, data.Level);

            btnEnter.SetActive(true);
        }
        imgContent.SetColor(data.BgColor);

        ShowRewards(data.Rewards);
        imgChapter.SetSprite("Main_Atlas", data.Icon);
        UpdateEnergyCostDisplay();
    }

    private void ShowRewards(string rewards)
    {
        lstData.Clear();
        // Rewards are ids separated by ';'. Ids with no matching entry are skipped, so the list
        // can be shorter than the string.
        int[] ids = ValueParseTool.ToInts(rewards, ';');
        foreach (int id in ids)
        {

            RewardData reward = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(id);
            if (reward != null)
            {
                lstData.Add(reward);
            }
        }

        for (int i = 0; i < lstData.Count; i++)
        {
            WndItemRewardMono go = CommonFunction.GetNewItem(ref lstReward, i, tranRewards);
            go.SetData(lstData[i], true);
            go.gameObject.SetActive(true);
            // The "received" mark shows on every reward of a chapter that has been passed.
            if (go.goRecved)
                go.goRecved.SetVisible(hasPass);
        }

        for (int i = lstData.Count; i < lstReward.Count; i++)
        {
            lstReward[i].gameObject.SetActive(false);
        }
    }

    private void UpdateEnergyCostDisplay()
    {
        // Example: an EnergyCost of 5 shows "-5". The text turns red when current energy is below
        // the cost.
        TxtEnergyCost.text = ("-" + data.EnergyCost);
        if (BasePrefData<PlayerData>.Instance.Energy >= data.EnergyCost)
            TxtEnergyCost.color = Color.white;
        else
            TxtEnergyCost.color = Color.red;
    }

    /// <summary>
    /// Called on currency change, so the colour follows energy changes while the row is on screen.
    /// </summary>
    private void OnRefreshCurrency()
    {
        UpdateEnergyCostDisplay();
    }
}
