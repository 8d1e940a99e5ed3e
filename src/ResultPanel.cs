using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Post-battle result screen: picks which sub-panels show for a BattleResultType, grants rewards on
/// exit and reports analytics.
/// </summary>
public class ResultPanel : MonoBehaviour
{
    public GameObject BtnBac;
    public GameObject VictoryPanel;
    public GameObject DefeatPanel;
    public RewardPanel RewardPanel;
    public GameObject VictoryPanel_Clear;
    public GameObject RevivePanel;
    public GameObject GameOverTip;
    public GameObject KillRewardRoot;
    public GameObject PassRewardRoot;
    public TextMeshProUGUI TxtKillCount;
    public TextMeshProUGUI PassCount;
    public WndItemRewardMono KillReward;
    public WndItemRewardMono PassReward;
    public GameObject BtnRevive;
    public GameObject BtnReviveCancle;
    public GameObject BtnDoubleNext;
    public GameObject BtnNext;

    /// <summary>
    /// Kill and floor bonus rewards; index 0 is the kill reward, index 1 the floor reward, rebuilt
    /// on every UpdateUI.
    /// </summary>
    List<RewardData> extRewardDatas = new List<RewardData>();
    bool isWin;
    BattleResultType battleResultType;
    void Awake()
    {
        BtnBac.SetClickEvent(Invoke_ClickBac);
        BtnBac.gameObject.SetActive(false);
        BtnRevive.SetButtonClick(Invoke_Revive);
        BtnReviveCancle.SetButtonClick(Invoke_ReviveCancle);
        BtnDoubleNext.SetButtonClick(Invoke_BtnDoubleNext);
        BtnNext.SetButtonClick(Invoke_BtnNext);
    }
    public void OpenLevelResult()
    {

    }
    /// <summary>
    /// UpdateUI runs before the victory branch, so extRewardDatas is already rebuilt before the
    /// stage rewards are created and shown.
    /// </summary>
    public void Open(BattleResultType battleResultType)
    {
        this.gameObject.SetActive(true);
        this.battleResultType = battleResultType;
        UpdateUI();
        string str = "";
        if (this.battleResultType == BattleResultType.DefeatCanRevive)
            str = "战斗失败(第1次)";
        else if (this.battleResultType == BattleResultType.DefeatGlobal)
            str = "战斗失败(第2次)";
        else if (this.battleResultType == BattleResultType.VictoryAllClear
            || this.battleResultType == BattleResultType.VictoryLevelClear
            || this.battleResultType==BattleResultType.VictoryStage)
        {
            // Only victories fill rewardDatas here; on defeat it keeps whatever the previous open
            // left in it.
            rewardDatas = GameControl.Instance.CreateRewardDatas(GameControl.Instance.ToBattleChapter, GameControl.Instance.ToBattleNextStep);
            GameEventManager.Instance.AddGameEventReward(rewardDatas);
            str = "战斗胜利";
            RefreshReward();
        }

        
        // The result label is empty for result types not listed above, and is sent that way.
        TapDBManager.Instance.OnEvent("战斗：战斗结果", new Dictionary<string, object>()
        {
            {"章节_层",BasePrefData<FightData>.Instance.Level+"_"+ BasePrefData<FightData>.Instance.Day },
            { "战斗结果",str},
        });
        // Level and floor are zero-padded to two digits, e.g. level 3 floor 7 gives "03_07".
        TapDBManager.Instance.OnEvent("战斗：战斗进度", new Dictionary<string, object>()
        {
            { "(登录第"+ BasePrefData<PlayerData>.Instance.LoginNumGlobal + "天)",BasePrefData<FightData>.Instance.Level.ToString("D2")+"_"+ BasePrefData<FightData>.Instance.Day.ToString("D2") }
        });

        if (battleResultType == BattleResultType.VictoryAllClear
            || battleResultType == BattleResultType.VictoryLevelClear
            || battleResultType == BattleResultType.VictoryStage)
        {
            // Mission key uses the same two-digit padding joined by '-', e.g. "03-07".
            TDGAMission.OnCompleted(BasePrefData<FightData>.Instance.Level.ToString("D2") + "-" + BasePrefData<FightData>.Instance.Day.ToString("D2"));
            AudioManager.Instance.PlayMusic(AudioManager.Bgm_Victory);
        }
        else
        {
            TDGAMission.OnFailed(BasePrefData<FightData>.Instance.Level.ToString("D2") + "-" + BasePrefData<FightData>.Instance.Day.ToString("D2"),str);
            AudioManager.Instance.PlayMusic(AudioManager.Bgm_Defeat);
        }
    }
    /// <summary>
    /// Hides every sub-panel first, then enables only the set for the current result, so nothing
    /// from an earlier open stays visible.
    /// </summary>
    public void UpdateUI()
    {
        VictoryPanel.gameObject.SetActive(false);
        DefeatPanel.gameObject.SetActive(false);
        RewardPanel.gameObject.SetActive(false);
        RevivePanel.gameObject.SetActive(false);
        
        GameOverTip.gameObject.SetActive(false);
        KillRewardRoot.gameObject.SetActive(false);
        PassRewardRoot.gameObject.SetActive(false);
        VictoryPanel_Clear.gameObject.SetActive(false);
        BtnBac.gameObject.SetActive(false);
        if (battleResultType == BattleResultType.VictoryAllClear)
        {
            VictoryPanel.gameObject.SetActive(true);
            RewardPanel.gameObject.SetActive(true);
            KillRewardRoot.gameObject.SetActive(true);
            PassRewardRoot.gameObject.SetActive(true);
        }
        else if (battleResultType == BattleResultType.VictoryLevelClear)
        {
            VictoryPanel.gameObject.SetActive(true);
            RewardPanel.gameObject.SetActive(true);
            KillRewardRoot.gameObject.SetActive(true);
            PassRewardRoot.gameObject.SetActive(true);
        }
        else if (battleResultType == BattleResultType.VictoryStage)
        {
            VictoryPanel.gameObject.SetActive(true);
            VictoryPanel_Clear.gameObject.SetActive(true);
        }
        else if (battleResultType == BattleResultType.DefeatGlobal)
        {
            DefeatPanel.gameObject.SetActive(true);
            GameOverTip.gameObject.SetActive(true);
            KillRewardRoot.gameObject.SetActive(true);
            PassRewardRoot.gameObject.SetActive(true);
        }
        else if (battleResultType == BattleResultType.DefeatCanRevive)
        {
            DefeatPanel.gameObject.SetActive(true);
            RevivePanel.gameObject.SetActive(true);
            KillRewardRoot.gameObject.SetActive(true);
            PassRewardRoot.gameObject.SetActive(true);
        }
        RewardPanel.SetData(GameControl.Instance.LevelData.Rewards);
        TxtKillCount.text = GameModel.Instance.KillCount.ToString();
        // Floors passed is Day minus one, since the current floor was not cleared; Day 1 shows 0.
        PassCount.text = (BasePrefData<FightData>.Instance.Day-1).ToString();
        extRewardDatas.Clear();
        RewardData rewardData = new RewardData();
        rewardData.RewardType = 1;
        // Kill reward is one reward of type 1 per kill, e.g. 12 kills give a parameter of "12".
        rewardData.RewardParam = GameModel.Instance.KillCount.ToString();
        extRewardDatas.Add(rewardData);

        RewardData rewardData2 = new RewardData();
        rewardData2.RewardType = 1;
        // Floor reward is ten per floor passed, e.g. Day 5 gives (5-1)*10 = 40.
        rewardData2.RewardParam = ((BasePrefData<FightData>.Instance.Day - 1)*10).ToString();
        extRewardDatas.Add(rewardData2);

        KillReward.SetData(extRewardDatas[0],false);
        PassReward.SetData(extRewardDatas[1],false);
    }
    void Invoke_ClickBac()
    {
        Invoke_ClickBac(false);
    }
    /// <summary>
    /// DefeatCanRevive has no branch here, so the back and next buttons do nothing until revive or
    /// cancel changes the state.
    /// </summary>
    void Invoke_ClickBac(bool doubleGet)
    {
        // Stored on GameControl before settling so later code can read how the battle ended.
        GameControl.Instance.BattleResultType = battleResultType;
        if (battleResultType == BattleResultType.VictoryAllClear)
        {
            TriggerSettle(doubleGet);
            SingletonManager.Ins.ExitGame();
            OnClose();
        }
        else if (battleResultType == BattleResultType.VictoryLevelClear)
        {
            TriggerSettle(doubleGet);
            SingletonManager.Ins.ExitGame();
            OnClose();
        }
        else if (battleResultType == BattleResultType.VictoryStage)
        {
            TriggerSettle(doubleGet);
            // Only a stage victory saves FightData here, keeping run progress for the next floor.
            BasePrefData<FightData>.Instance.Save();
            SingletonManager.Ins.ExitGame();
            OnClose();
        }
        else if (battleResultType == BattleResultType.DefeatGlobal)
        {
            TriggerSettle(doubleGet);
            // Defeat exits with true, unlike the victory branches.
            SingletonManager.Ins.ExitGame(true);
            OnClose();
        }
    }

    public void OnClose()
    {
        this.gameObject.SetActive(false);
    }

    private void Invoke_Revive(object obj)
    {
        DiamondCostMono costMono = BtnRevive.GetComponent<DiamondCostMono>();
        if (costMono!=null)
        {
            costMono.Procressing(() =>
            {
                revive();
            }, "复活");
        }
        else
        {
            revive();
        }

        // Copies the cemetery first because the loop below removes from it; removing while
        // iterating it directly would skip entries.
        void revive()
        {
            OnClose();
            List<FightUnit> list = new List<FightUnit>();
            for (int i = 0; i < BasePrefData<FightData>.Instance.UnitCemeterys.Count; i++)
            {
                list.Add(BasePrefData<FightData>.Instance.UnitCemeterys[i]);
            }
            for (int i = 0; i < list.Count; i++)
            {
                var unit = list[i];
                BasePrefData<FightData>.Instance.UnitCemeterys.Remove(unit);

                FightSceneUI.Ins.GetNewCard(unit, () => { });
            }
            GameModel.Instance.ReviveCount++;
            // Reviving restores one health and saves at once, so the revive persists even if the
            // player quits.
            BasePrefData<FightData>.Instance.AddHealth(1);
            BasePrefData<FightData>.Instance.Save();
            SingletonManager.Ins.ExitGame();

			SeasonPass.Broadcast(SeasonPass.TaskType.Reborn, null, 1);

            TapDBManager.Instance.OnEvent("战斗：复活", new Dictionary<string, object>()
            {
                { "章节",BasePrefData<FightData>.Instance.Level.ToString() },
                { "层",BasePrefData<FightData>.Instance.Day.ToString() }
            });
        }
    }
    private void Invoke_ReviveCancle(object obj)
    {
        // Switching to DefeatGlobal before settling makes TriggerSettle grant the defeat bonus
        // rewards.
        battleResultType = BattleResultType.DefeatGlobal;
        TriggerSettle();
        SingletonManager.Ins.ExitGame(true);
    }
    private void Invoke_BtnDoubleNext(object obj)
    {
        DiamondCostMono costMono = BtnDoubleNext.GetComponent<DiamondCostMono>();
        if (costMono != null)
        {
            costMono.Procressing(()=>
            {
                Invoke_ClickBac(true);

            },"结算双倍功能");
        }
        else
        {
            Invoke_ClickBac(true);
        }
    }
    void Invoke_BtnNext(object obj)
    {
        Invoke_ClickBac();
    }

    /// <summary>
    /// doubleGet grants each reward set a second time by calling the same grant again, not by
    /// doubling amounts.
    /// </summary>
    void TriggerSettle(bool doubleGet=false)
    {
        if (battleResultType == BattleResultType.VictoryAllClear)
        {
            triggerChapterSettle();

            if (doubleGet)
                triggerChapterSettle();

            for (int i = 0; i < extRewardDatas.Count; i++)
            {
                CommonFunction.AddNewReward(extRewardDatas[i], 1, null, "战斗胜利额外奖励");
            }
            if (doubleGet)
            {
                for (int i = 0; i < extRewardDatas.Count; i++)
                {
                    CommonFunction.AddNewReward(extRewardDatas[i], 1, null, "战斗胜利额外奖励");
                }
            }
            // Full clear stores the current level number, while a level clear below stores level +
            // 1.
            BasePrefData<PlayerData>.Instance.CurrentLevel = GameControl.Instance.LevelData.Level;
            BasePrefData<PlayerData>.Instance.Save();
        }
        else if (battleResultType == BattleResultType.VictoryLevelClear)
        {
            triggerChapterSettle();

            if (doubleGet)
                triggerChapterSettle();

            for (int i = 0; i < extRewardDatas.Count; i++)
            {
                CommonFunction.AddNewReward(extRewardDatas[i], 1, null, "战斗胜利额外奖励");
            }
            if (doubleGet)
            {
                for (int i = 0; i < extRewardDatas.Count; i++)
                {
                    CommonFunction.AddNewReward(extRewardDatas[i], 1, null, "战斗胜利额外奖励");
                }
            }

            BasePrefData<PlayerData>.Instance.CurrentLevel 
                =GameControl.Instance.LevelData.Level+1;
            BasePrefData<PlayerData>.Instance.Save();
        }
        else if (battleResultType == BattleResultType.VictoryStage)
        {
            // A stage victory grants only the rewards built in Open; kill and floor bonuses are
            // not granted here.
            for (int i = 0; i < rewardDatas.Count; i++)
            {
                CommonFunction.AddNewReward(rewardDatas[i], 1, null, "战斗胜利关卡奖励");
            }
            if (doubleGet)
            {
                for (int i = 0; i < rewardDatas.Count; i++)
                {
                    CommonFunction.AddNewReward(rewardDatas[i], 1, null, "战斗胜利关卡奖励");
                }
            }
            BasePrefData<PlayerData>.Instance.Save();
        }
        else if (battleResultType == BattleResultType.DefeatGlobal)
        {
            for (int i = 0; i < extRewardDatas.Count; i++)
            {
                CommonFunction.AddNewReward(extRewardDatas[i], 1, null, "战斗失败额外奖励");
            }
        }



        // Kill and skill-trigger progress is broadcast for every result type, including defeat.
        SeasonPass.Broadcast(SeasonPass.TaskType.Kill, null, GameModel.Instance.KillCount);

        foreach (var kv in GameModel.Instance.SkillTriggerCounts)
            SeasonPass.Broadcast(SeasonPass.TaskType.SkillTrigger, kv.Key.ToString(),kv.Value);
    }
    /// <summary>
    /// Parses the ';'-separated reward ids of the level; ids with no table entry are skipped.
    /// </summary>
    void triggerChapterSettle()
    {
        List<RewardData> rewardDatas = new List<RewardData>();
        var str = GameControl.Instance.LevelData.Rewards;
        var list = ValueParseTool.ToInts(str, ';');
        foreach (var id in list)
        {
            var data = RefRewardList.Instance.Get(id);
            if (data != null)
            {
                rewardDatas.Add(data);
            }
        }
        GameEventManager.Instance.AddGameEventReward(rewardDatas);
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            CommonFunction.AddNewReward(rewardDatas[i],
                1, null,
                "战斗胜利固定奖励");
        }
    }
    List<RewardData> rewardDatas = new List<RewardData>();
    public List<WndItemRewardMono> Rewards = new List<WndItemRewardMono>();
    public GridLayoutGroup Grid;
    public GameObject RewardPref;
    public void RefreshReward()
    {
        for (int i = 0; i < Rewards.Count; i++)
        {
            Destroy(Rewards[i].gameObject);
        }
        Rewards.Clear();

        // Old tiles are destroyed before the null check, so a null list leaves the grid empty.
        if (rewardDatas==null)
            return;
        for (int i = 0; i < rewardDatas.Count; i++)
        {
            WndItemRewardMono go = Instantiate(RewardPref, Grid.transform).GetComponent<WndItemRewardMono>();
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetData(rewardDatas[i],false);
            go.gameObject.SetActive(true);
            Rewards.Add(go);
        }
    }
}
