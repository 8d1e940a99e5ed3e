using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazily created singleton with no locking, so it is meant to be reached from the main thread
/// only.
/// </summary>
public class GameEventManager
{
    private static GameEventManager instance;
    public static GameEventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameEventManager();
            }
            return instance; 
        }  
    }
    public List<BaseGameEvent> Items = new List<BaseGameEvent>();
    public List<FightUnit> Units;


    //主地图
    //添加新的游戏事件
    public void AddItem(int id)
    {
        // The event object is created and the id is saved together, so Refresh can rebuild the
        // same list later.
        Items.Add(GameEventUtil.CreateGameEvent(id, this));
        BasePrefData<FightData>.Instance.GameEventList.Add(id);
        BasePrefData<FightData>.Instance.Save();
        //获得游戏事件的飞
        MapItem m = MapManager.Instance.Items.Find(i => i.MapGridData.Index == MapManager.Instance.MapRoleCtrl.Role.RolePos);
        Vector2 uiPoint = CommonFunction.WorldPointToUIPoint(WndNewMain.Instance.mono.GetComponent<Canvas>(), m.transform.position);
        GameControl.Instance.MapGetGameEvent(id , uiPoint);
    }
    public void AddItem(GameEventConfigData data)
    {
        Items.Add(GameEventUtil.CreateGameEvent(data, this));
        BasePrefData<FightData>.Instance.GameEventList.Add(data.ID);
        BasePrefData<FightData>.Instance.Save();
    }
    //章节开始
    public void SetFightUnits(List<FightUnit> units)
    {
        Units = units;
    }
    //章节结束
    public void Clear()
    {
        // Every event gets OnExit before the list and the saved ids are cleared, so no effect
        // stays applied after the chapter ends.
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].OnExit();
        }
        Items.Clear();
        BasePrefData<FightData>.Instance.GameEventList.Clear();
        BasePrefData<FightData>.Instance.Save();
    }

    //复活后重新刷新游戏事件效果
    public void Refresh()
    {
        // Rebuilds only from saved ids; ClearByGroup also removes its ids from the saved
        // list, so they do not come back here.
        Items.Clear();
        for (int j = 0; j < BasePrefData<FightData>.Instance.GameEventList.Count; j++)
        {
            Items.Add(GameEventUtil.CreateGameEvent(BasePrefData<FightData>.Instance.GameEventList[j], this));
        }
    }
    public void ClearByGroup(int group)
    {
        // Matches are collected first and removed afterwards, because removing while indexing
        // forward would skip the next item.
        List<BaseGameEvent> tempItems = new List<BaseGameEvent>();
        for (int i = 0; i < Items.Count; i++)
        {
            if (Items[i].Data.GameEventGroup == group)
            {
                Items[i].OnExit();
                tempItems.Add(Items[i]);
            }
        }
        for (int i = 0; i < tempItems.Count; i++)
        {
            if (Items.Contains(tempItems[i]))
            {
                Items.Remove(tempItems[i]);
                BasePrefData<FightData>.Instance.GameEventList.Remove(tempItems[i].Data.ID);
            }
        }
        BasePrefData<FightData>.Instance.Save();
    }

    //退出战斗
    public void OnBattleToStage()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].OnBattleToStage();
        }
    }
    //进入战斗
    public void OnStageToEnterBattle()
    {
        // Units are reloaded from saved data and their advanced properties and monster attack
        // rates are reset before OnEnter, so bonuses from a previous battle are not stacked.
        Units = BasePrefData<FightData>.Instance.Units;
        GameModel.Instance.MonsterAttackRates.Clear();
        for (int i = 0;i < Units.Count;i ++)
        {
            Units[i].AdvancePropertys.Clear();
        }
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].OnEnter();
        }
    }
    //开始战斗
    public void OnStartBattle()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].Trigger();
        }
    }
    //结束战斗
    public void OnEndBattle()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].OnExit();
        }
    }
    //目标死亡
    public void OnDie(Unit unit)
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].OnDie(unit);
        }
    }
    //战斗奖励
    public void AddGameEventReward(List<RewardData> rewardDatas)
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].AddGameEventReward(rewardDatas);
        }
    }
}
