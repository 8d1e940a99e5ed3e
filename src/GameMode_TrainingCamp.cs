using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Training mode: spawns two random enemy monsters with different IDs, and most other mode hooks do
/// nothing.
/// </summary>
public class GameMode_TrainingCamp : GameMode_Base
{
    public override void ClearData()
    {
    }

    public override void CloseChoosePanel(bool needClear = true)
    {
    }

    public override void EndCheck(bool forceWin = false)
    {
    }

    public override void ErasingMode()
    {
    }

    public override void ModeAwake()
    {
        battleState = BattleState.Ready;
    }

    public override void ModeStart()
    {

    }

    public override void NextLevel()
    {
    }

    public override void RestartLevel()
    {
    }

    public override void SelectTroop(UnitButton_Item _Item)
    {
    }

    public override void SetSpeed()
    {
    }

    public override void ShowChoosePanel()
    {
    }

    public override void StartBattle()
    {
        battleState = BattleState.Running;
        foreach (Unit item in RoomDataManager.Ins.GetAllUnitList())
        {
            CommonFunction.EnableUnit(item);
        }
    }

    public override void StartRecordResume()
    {
        int spawnID = SpawnUnit(0);
        SpawnUnit(spawnID);
    }
    /// <summary>
    /// 训练营生成怪物
    /// </summary>
    /// <param name="lastId"></param>
    /// <returns></returns>
    private int SpawnUnit(int lastId)
    {
        // Only monsters with a positive cast cost are drawn, and the ID from the previous spawn is
        // left out. Passing 0 as lastId does not exclude a real ID unless a monster has ID 0. An
        // empty list makes Random.Range return 0 and the index lookup throw.
        List<MonsterData> canGetMonsterList = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.FindAll(i => i.CastCoin > 0 && i.ID != lastId);
        MonsterData canGetMonster = canGetMonsterList[UnityEngine.Random.Range(0, canGetMonsterList.Count)];
        FightUnit spawnFightUnit = new FightUnit(canGetMonster.ID, 1, GameControl.Instance.LevelData.Level, CardType.Monster);
        // Placed at the origin as an enemy group with ID 0, facing a rotation of 90.
        Units.AddRange(CommonFunction.PlaceUnit(0, spawnFightUnit, new List<Vector3>() { Vector3.zero }, UnitType.Enemy, 90, 1));
        return canGetMonster.ID;
    }
    List<Unit> Units = new List<Unit>();

    private void Update()
    {
       
    }
}
