using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazily created process-wide singleton holding per-run battle state; it is not thread-safe, so it
/// must be touched only from the main thread.
/// </summary>
public class GameModel
{
    public static GameModel Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameModel();
            }
            return instance;
        }
    }

    public void ResetEveryDay()
    {
        ToCemeteryEveryDay.Clear();
    }

    public void AddToCemeteryEveryDay(FightUnit unit)
    {
        if (!ToCemeteryEveryDay.Contains(unit))
            ToCemeteryEveryDay.Add(unit);
    }

    /// <summary>
    /// Restores per-run state. It also rebuilds the card pool and zeroes the map camera position on
    /// GameControl, so GameControl.Instance must already exist.
    /// </summary>
    public void Reset()
    {
        Fighting = false;
        ClickModelPos = Vector3.zero;
        RandomGameEventFinish = false;
        ExitingBattle = false;
        MonsterAttackRates.Clear();
        EnemyCount = 1;
        ReviveCount = 0;
        KillCount = 0;
        ResetEveryDay();
        RefreshRoleCardPool();
        Fighting = false;
        SkillTriggerCount = 0;
        SkillTriggerCounts.Clear();
        GameControl.Instance.OldMapCameraPos = 0;
    }

    public Dictionary<CardType, Dictionary<int, List<int>>> RoleCardPool
    {
        get
        {
            // An empty pool is treated the same as an unset one, so a pool that has been drained
            // is rebuilt on the next read.
            if (roleCardPool == null || roleCardPool.Count == 0)
                RefreshRoleCardPool();
            return roleCardPool;
        }
    }

    /// <summary>
    /// Multiplies every matching modifier together. Type 0 applies to all units; other types match
    /// race or class. Rates 1.5 and 2 give 3; an empty list gives 1.
    /// </summary>
    public float GetAttackRate(Unit unit)
    {
        float rate = 1;
        foreach (var item in MonsterAttackRates)
        {
            if (item.type == 0)
                rate *= item.Value;
            else if (item.type == unit.MonsterData.RaceInt || item.type == unit.MonsterData.ClassInt)
                rate *= item.Value;
        }

        return rate;
    }

    // 刷新当前角色牌库
    public void RefreshRoleCardPool()
    {
        roleCardPool = GameControl.Instance.CreateRoleCardPool();
    }

    public List<FightUnit> ToCemeteryEveryDay = new List<FightUnit>();
    Dictionary<CardType, Dictionary<int, List<int>>> roleCardPool =
        new Dictionary<CardType, Dictionary<int, List<int>>>();
    public Vector3 ClickModelPos;

    public bool RandomGameEventFinish;

    //离开战斗
    public bool ExitingBattle;

    public List<Valuer> MonsterAttackRates = new List<Valuer>();
    public bool Fighting;
    public int EnemyCount = 1;
    public int KillCount = 0;// 击杀了多少

    public Dictionary<int, int> SkillTriggerCounts = new Dictionary<int, int>();
    public int SkillTriggerCount = 0;  // 当前战斗的所有技能触发次数
    public int ReviveCount = 0;  // 复活次数
	private static GameModel instance;
}
