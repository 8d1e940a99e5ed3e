using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;
using System;

/// <summary>
/// Saved state of the current run: team units with board positions, bag, graveyard, events and
/// remaining battles.
/// </summary>
public class FightData : BasePrefData<FightData>
{
    [Serializable]
    public class GameEvent
    {
        public int Type;
        public int Id;
        public List<FightUnit> Units;
    }

    public enum EventType
    {
        Invaild = -1,
        /// <summary>
        /// 招募
        /// </summary>
        Recruit,
        /// <summary>
        /// 商店
        /// </summary>
        Shop,
        /// <summary>
        /// 奇遇
        /// </summary>
        Adventure,
        /// <summary>
        /// 战斗
        /// </summary>
        Battle,
    }

    /// <summary>
    /// 开启3个事件后是否显示反派boss
    /// </summary>
    public static bool CombatAfterEvent = true;
    public int Day;
    public int CurFightingStageId;
    public List<int> Battle;
    /// <summary>
    /// 一共有多少个普通事件
    /// </summary>
    public int NormalDays;
    public bool AllClear
    {
        get
        {
            // When true, the run is clear once the battle queue is empty. Otherwise it also needs
            // exactly one event of type 3 (Battle).
            if (CombatAfterEvent)
            {
                return Battle.Count == 0;
            }
            else
                return Battle.Count == 0 && Events.FindAll((i) => { return i.Type == 3; }).Count == 1;
        }
    }
    public int Level = 1;

    public List<int> GameEventList = new List<int>();

    public List<int> FinishedStageIds = new List<int>();

    public List<FightUnit> Units = new List<FightUnit>();

    public void NewGame(int level)
    {
        Level = level;
        Day = 1;
    }

    public List<GameEvent> Events = new List<GameEvent>();
    public List<LevelEventType> Buffs = new List<LevelEventType>();

    /// <summary>
    /// Battle and NormalDays come from the chapter's level config. Each '|'-separated id in
    /// TeamConfig becomes a Recruit event.
    /// </summary>
    public void Init()
    {
        GameConfig.Instance.TestDay();
        GameControl.Instance.LevelData = BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.Get(BasePrefData<MapRoleData>.Instance.RoleChapter);
        // Battle is passed by ref, so the config call may replace the list.
        GameControl.Instance.LevelData.GetBattleConfig(ref Battle);
        NormalDays = GameControl.Instance.LevelData.EventCount;
        int[] eventIds = ValueParseTool.ToInts(GameControl.Instance.LevelData.TeamConfig, '|');
        for (int i = 0; i < eventIds.Length; i++)
        {
            Events.Add(new GameEvent() { Type = (int)EventType.Recruit, Id = eventIds[i] });
        }
    }

    public void AddToTeam(FightUnit unit, int pos)
    {
        unit.Pos = pos;
        Units.Add(unit);
    }

    /// <summary>
    /// The unit is merged first and then placed at the front of the bag. The callback receives the
    /// merged unit.
    /// </summary>
    public void AddToBag(FightUnit unit, Action<FightUnit> callback = null)
    {
        unit = TryCombineUnit(unit);

        if (!UnitBag.Contains(unit))
            addBagList(unit, "1");

        if (callback != null)
        {
            callback(unit);
        }
    }

    /// <summary>
    /// The mark argument is unused. Every bag insertion goes to index 0.
    /// </summary>
    public void addBagList(FightUnit unit, string mark = "")
    {
        UnitBag.Insert(0, unit);
    }

    public void TeamToBag(int pos, int uid, Action<FightUnit> callback = null)
    {
        var unit = Units.Find((i) => { return i.Pos == pos; });
        if (unit == null)
            return;
        Units.Remove(unit);
        // The index is taken before merging. Merging can remove bag entries, so the slot may
        // shift; out-of-range indexes fall back to the front.
        int index = UnitBag.FindIndex((i) => { return i.UId == uid; });
        unit = TryCombineUnit(unit);
        if (!UnitBag.Contains(unit))
        {
            if (index < 0 || index >= UnitBag.Count)
            {
                addBagList(unit, "2");
            }
            else
            {
                UnitBag.Insert(index, unit);
            }
        }
        if (callback != null)
            callback(unit);
    }

    public void BagToTeam(int uid, int pos, Action<FightUnit> callback = null)
    {
        var unit = UnitBag.Find((i) => { return i.UId == uid; });
        if (unit == null)
            return;
        UnitBag.Remove(unit);

        // The unit has already left the bag, so it is not counted as its own merge material.
        unit = TryCombineUnit(unit);

        if (!Units.Contains(unit))
            GameControl.Instance.AddToTeam(unit, pos);
        if (callback != null)
            callback(unit);
    }

    /// <summary>
    /// 战斗区 -> 墓地
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="callback"></param>
    public void TeamToCemetery(int uid, Action<FightUnit> callback = null)
    {
        FightUnit unit = null;
        for (int i = 0; i < Units.Count; i++)
        {
            if (Units[i].UId == uid)
            {
                unit = Units[i];
                break;
            }
        }
        if (unit == null)
        {
            Debug.LogWarning("战场放到墓地 : 没有找到对应的角色 return");
            return;
        }

        Units.Remove(unit);
        UnitCemeterys.Add(unit);
        if (callback != null)
            callback(unit);
    }

    /// <summary>
    /// 墓地 -> 背包
    /// </summary>
    /// <param name="uid"></param>
    /// <param name="callback"></param>
    public void CemeteryToBag(int uid, Action<FightUnit> callback = null)
    {
        FightUnit unit = null;
        for (int i = 0; i < UnitCemeterys.Count; i++)
        {
            if (UnitCemeterys[i].UId == uid)
            {
                unit = UnitCemeterys[i];
                break;
            }
        }
        if (unit == null)
        {
            Debug.LogWarning("墓地到背包 : 没有找到对应的角色 return");
            return;
        }
        UnitCemeterys.Remove(unit);
        int index = UnitBag.FindIndex((i) => { return i.UId == uid; });
        unit = TryCombineUnit(unit);
        if (index < 0 || index >= UnitBag.Count)
        {
            addBagList(unit, "3");
        }
        else
        {
            UnitBag.Insert(index, unit);
        }
        if (callback != null)
            callback(unit);
    }

    /// <summary>
    /// 战场里合成
    /// </summary>
    /// <param name="unit"></param>
    public bool TryCombineUnitInGrid(FightUnit unit)
    {
        bool isCombine = false;
        if (Units.CanCombine(unit))
        {
            // The material list can include the unit itself if it is already on the board. It is
            // removed and re-added with the new star.
            var materials = Units.FindAll((i) => { return i.Id == unit.Id && i.Star == unit.Star; });
            int index = 1;
            foreach (var item in materials)
            {
                index = item.Pos;
                Units.Remove(item);
            }
            for (int i = 0; i < UnitBag.Count; i++)
            {
                // Removing inside an index loop skips the next element. This only matters if the
                // unit appears in the bag more than once.
                if (UnitBag[i] == unit)
                {
                    UnitBag.Remove(unit);
                }
            }
            unit.Pos = index;
            unit.Star += 1;
            Units.Add(unit);
            isCombine = true;
            TryCombineUnitInGrid(unit);
            return isCombine;
        }
        return isCombine;
    }

    /// <summary>
    /// 获得恢复血量
    /// </summary>
    public void AddHealth(float per)
    {
        if (per > 0)
        {
            if (WndNewMain.Instance.mono == null)
            {
                addHealthData(per);
                return;
            }
            WndNewMain.Instance.mono.AllAliveCardPanel.OnOpen(() =>
            {
                addHealthData(per);
                WndNewMain.Instance.mono.AllAliveCardPanel.OnAliveCardFire();
            });
        }
        else if (per < 0)
        {
            if (WndNewMain.Instance.mono == null)
            {
                addHealthData(per);
                return;
            }
            WndNewMain.Instance.mono.AllAliveCardPanel.OnOpen(() =>
            {
                addHealthData(per);
                WndNewMain.Instance.mono.AllAliveCardPanel.OnAliveCardLoseHp();
            });
        }
    }

    void addHealthData(float per)
    {
        // Covers board units plus non-skill bag units. Graveyard units are left out.
        List<FightUnit> units = new List<FightUnit>();
        units.AddRange(BasePrefData<FightData>.Instance.Units);
        for (int i = 0; i < BasePrefData<FightData>.Instance.UnitBag.Count; i++)
        {
            var unit = BasePrefData<FightData>.Instance.UnitBag[i];
            if (unit.CardType != CardType.Skill)
                units.Add(unit);
        }
        for (int j = 0; j < units.Count; j++)
        {
            FightUnit unit = units[j];
            var config = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(unit.Id);
            var cardData = BasePrefData<CardData>.Instance.Get(unit.Id);
            // Max HP uses card level and star. For example, with max 200 and per 0.25 each group
            // member gains 50. Values are clamped to 1..max, so healing never exceeds max and
            // damage never kills.
            var value = CommonFunction.GetPropertyValue(config.Hp, cardData.Lv, unit.Star);
            for (int i = 0; i < unit.HPs.Count; i++)
            {
                unit.HPs[i] = unit.HPs[i] + (int)(value * per);
                unit.HPs[i] = Mathf.Clamp(unit.HPs[i], 1, value);
            }
        }
    }

    /// <summary>
    /// 背包里合成
    /// </summary>
    /// <param name="unit"></param>
    public bool TryCombineUnitInBag(FightUnit unit,bool inGrid = false)
    {
        if (UnitBag.CanCombine(unit))
        {
            var materials = UnitBag.FindAll((i) => { return i.Id == unit.Id && i.Star == unit.Star; });
            foreach (var item in materials)
            {
                UnitBag.Remove(item);
            }
            if (inGrid)
            {
                Units.Remove(unit);
            }
            unit.Star += 1;
            addBagList(unit, "4");
            TryCombineUnitInBag(unit);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Bag merge first, then board merge. A unit may be present in both lists after this.
    /// </summary>
    private FightUnit TryCombineUnit(FightUnit unit)
    {
        TryCombineUnitInBag(unit);
        TryCombineUnitInGrid(unit);
        return unit;
    }

    //优先背包和战场同时存在检查
    public int TryCombineUnit2(FightUnit unit)
    {
        // Result codes: 0 none, 1 board only, 2 bag only, 3 bag then board, 4 board then bag
        // (moved back to the team).
        int result = 0;
        if (TryCombineUnitInBag(unit))
        {
            result = 2;
            if (TryCombineUnitInGrid(unit))
            {
                result = 3;
            }
        }
        else if (TryCombineUnitInGrid(unit))
        {
            result = 1;
            if (TryCombineUnitInBag(unit, true))
            {
                result = 4;
                BagToTeam(unit.UId, unit.Pos);

            }
        }
        return result;
    }

    public void UpgardeUnit(int uid)
    {
        // Throws if no board unit has this uid.
        var unit = Units.Find((i) => { return i.UId == uid; });
        Units.Remove(unit);
        unit.Star++;
        // HP is refilled for the new star before any merge.
        unit.ResetHps();
        if (!TryCombineUnitInGrid(unit))
            Units.Add(unit);
    }

    public FightUnit ReplaceUnit(int uid, int id)
    {
        var unit = Units.Find((i) => { return i.UId == uid; });
        Units.Remove(unit);
        unit.Id = id;
        // Merging reinserts the unit itself, so it is only added here when no merge happened.
        if (!TryCombineUnitInGrid(unit))
            GameControl.Instance.AddToTeam(unit, unit.Pos);
        return unit;
    }

    /// <summary>
    /// Swaps two board positions. An empty position simply receives the other unit.
    /// </summary>
    public void ExchangePos(int a, int b)
    {
        var ua = Units.Find((i) => { return i.Pos == a; });
        var ub = Units.Find((i) => { return i.Pos == b; });
        if (ua != null)
        {
            ua.Pos = b;
        }
        if (ub != null)
        {
            ub.Pos = a;
        }
    }

    /// <summary>
    /// 获取事件
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public GameEvent GetEvent(int index)
    {
        return Events[index];
    }

    private GameEvent RandomEvent(int index, int type = (int)EventType.Recruit)
    {
        int eventType = type;
        int id = 0;

        id = BaseRefDataSingleton<RefLevelEventList, LevelEventData>.Instance.Random();

        Events[index] = (new GameEvent() { Type = eventType, Id = id });
        return Events[index];
    }

    public List<FightUnit> GetEnemies(int index)
    {
        // Enemies are generated once and cached in the event. Recruit events consume the next
        // queued battle id, so Battle must not be empty. The coin budget grows with Day.
        if (Events[index].Units == null || Events[index].Units.Count == 0)
        {
            int battleId = Events[index].Id;
            if (Events[index].Type == (int)EventType.Recruit)
            {
                //每次战斗移除找到的关卡
                battleId = Battle[0];
                Battle.RemoveAt(0);
            }
            Events[index].Units = FightUnitExt.Generate(battleId, GameControl.Instance.LevelData.Coin * Day, GameControl.Instance.LevelData.EnemyCount);
            Save();
        }
        return Events[index].Units;
    }

    public List<FightUnit> Enemies = new List<FightUnit>();

    public List<FightUnit> GenerateEnemies()
    {
        // Consumes a queued battle before generating, so the queue must not be empty.
        Battle.RemoveAt(0);
        Enemies = GameControl.Instance.NewRandomEnemyFightUnits(GameControl.Instance.LevelData.Level, MapManager.Instance.MapRoleCtrl.Role.LastRouteIndex);
        if (GameConfig.Instance.敌方战斗测试英雄 > 0)
        {
            for (int i = 0; i < Enemies.Count; i++)
            {
                Enemies[i].Id = GameConfig.Instance.敌方战斗测试英雄;
            }
        }
        Save();
        return Enemies;
    }

    /// <summary>
    /// 刷新事件
    /// </summary>
    /// <param name="index"></param>
    public void RefreshEvent(int index)
    {
        RandomEvent(index, (int)EventType.Recruit);
    }

    public void NextDay()
    {
        Day++;
        Save();
    }

    public List<FightUnit> UnitBag = new List<FightUnit>();
    public List<FightUnit> UnitCemeterys = new List<FightUnit>();

    public void AddBuff(LevelEventType type)
    {
        if (!Buffs.Contains(type))
        {
            Buffs.Add(type);
        }
    }

    public bool ExistBuff(LevelEventType type)
    {
        return Buffs.Contains(type);
    }
    bool testtttt = true;
    public void Testtttttt()
    {
        if (testtttt == false)
        {
            return;
        }
        List<int> monsterList = new List<int>();
        for (int i = 0; i < monsterList.Count; i++)
        {
            FightUnit unit = new FightUnit(monsterList[i], 1, CardData.Instance.Get(monsterList[i]).Lv);
            if (i < 12)
            {
                unit.Pos = i + 1;
                GameControl.Instance.AddToTeam(unit, unit.Pos);
            }
            else
            {
                FightData.Instance.AddToBag(unit);
            }
        }
    }

    public void None()
    {

    }

    /// <summary>
    /// Flags every board unit's HP as saved before persisting.
    /// </summary>
    public override void Save(bool third = false)
    {
        for (int i = 0; i < Units.Count; i++)
        {
            Units[i].savedHpByOver = true;
        }
        base.Save(third);
    }
}
