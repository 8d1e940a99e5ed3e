using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Encounter popup for a map monster or boss. It shows the enemy card, a title and background
/// chosen by type, and the reward list.
/// </summary>
public class WndPopMonster : BaseWndSingleton<WndPopMonster, WndPopMonsterMono>
{
    protected bool isBoss;
    protected int chapterId;
    protected BattleMonsterData data;
    protected Vector2Int mapIndex;
    private Action closeCallback;
    CardItemMonster cardItem;
    private List<RewardData> rewardDatas = new List<RewardData>();
    public override void OnInit(WndPopMonsterMono _T2)
    {
        base.OnInit(_T2);
        CommonFunction.SetButtonClick(mono.FightBtn, Invoke_Click);
        mono.RewardPref.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the encounter and redraws at once. The reward list is kept as passed, not copied, and
    /// a null list shows no rewards.
    /// </summary>
    public void SetData(List<RewardData> rewardDatas, BattleMonsterData data, Vector2Int mapIndex, bool  isBoss, Action closeCallback)
    {
        this.data = data;
        this.mapIndex = mapIndex;
        this.isBoss = isBoss;
        this.closeCallback = closeCallback;
        this.rewardDatas = rewardDatas;
        Refresh();
    }
    public override void OnOpen()
    {
        base.OnOpen();

    }
    public void Refresh()
    {
        // The card view is created once and reused for later encounters.
        if (cardItem == null)
        {
            cardItem = UnityEngine.Object.Instantiate(Loader.Get<GameObject>("Prefab/UI/CardItemMonsterEasy"), mono.ModelRoot.transform).GetComponent<CardItemMonster>();
            cardItem.transform.localScale = Vector3.one;
            cardItem.transform.localPosition = Vector3.zero;
        }
        FightUnit fightUnit = new FightUnit(data.Id, data.Star, data.Lv, CardType.Monster);
        cardItem.SetData(fightUnit, null, null, mono.ModelRoot.transform, 1.2f);
        if (isBoss)
        {
            mono.TitleTxt.SetTxt(700121);
            mono.BossBac.SetActive(true);
            mono.MonsterBac.SetActive(false);
        }
        else
        {
            mono.TitleTxt.SetTxt(700120);
            mono.BossBac.SetActive(false);
            mono.MonsterBac.SetActive(true);
        }
        RefreshReward();
    }

    /// <summary>
    /// Reward items are destroyed and rebuilt on every refresh. RewardPref stays inactive and
    /// serves only as the template.
    /// </summary>
    public void RefreshReward()
    {
        for (int i = 0; i < mono.Rewards.Count; i++)
        {
            GameObject.Destroy(mono.Rewards[i].gameObject);
        }
        mono.Rewards.Clear();
        if (rewardDatas == null)
        {
            return;
        }
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            WndItemRewardMono item = UnityEngine.Object.Instantiate(mono.RewardPref, mono.Grid.transform).GetComponent<WndItemRewardMono>();
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            item.SetData(rewardDatas[i], false, 0, "");
            item.gameObject.SetActive(true);
            mono.Rewards.Add(item);
        }
    }

    /// <summary>
    /// The battle transition is requested before closing, so closeCallback runs after it.
    /// </summary>
    void Invoke_Click(object obj) {
        GameControl.Instance.MapMainToBattle(mapIndex, data.Id);
        OnClose();
    }

    /// <summary>
    /// closeCallback runs on every close path, before the base close.
    /// </summary>
    public override void OnClose()
    {
        closeCallback?.Invoke();
        base.OnClose();
    }
}
