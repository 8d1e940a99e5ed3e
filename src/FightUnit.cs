using System.Collections.Generic;
using DarkTonic.MasterAudio;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class FightUnit
{
    /// <summary>
    /// Static counter, so uids are unique only within one session. It is not serialized.
    /// </summary>
    protected static int uniqueId = 0;

    private int uid;
    public int UId
    {
        get { return uid; }
    }

    public int Id;
    public CardType CardType;
    public int Star = 1;
    public int Pos = -1;
    public int Level;
    public List<float> HPs = new List<float>();
    public float AllHps { 
        get { 
            float hp = 0;
            for (int i = 0; i < HPs.Count; i++)
            {
                hp+=HPs[i];
            }
            return hp;
        }
    }
    public FightUnit(int Id, int Star = 1, int level = 1, CardType cardType = CardType.Monster)
    {
        uid = ++uniqueId;
        this.Id = Id;
        this.Star = Star;
        this.CardType = cardType;
        Level = level;
        ResetHps();
    }

    /// <summary>
    /// Only monster cards get HP, one entry per GroupNum member. Skills keep an empty list.
    /// </summary>
    public void ResetHps()
    {
        HPs.Clear();
        var config = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(Id);
        if (CardType == CardType.Monster && config != null)
        {
            for (int i = 0; i < config.GroupNum; i++)
            {
                HPs.Add(CommonFunction.GetPropertyValue(config.Hp, Level, Star));
            }
        }
    }
    
    public bool savedHpByOver;

    /// <summary>
    /// Copies the values so later changes to the caller's list do not affect this unit.
    /// </summary>
    public void SaveHpsByOver(List<float> hps)
    {
        HPs.Clear();
        for (int i = 0; i < hps.Count; i++)
        {
            HPs.Add(hps[i]);
        }
        savedHpByOver = true;
    }

    public List<AdvancePropertyData> AdvancePropertys = new List<AdvancePropertyData>();

    public void SetAdvancePropertyValue(UnitAdvancePropertyType type, float value)
    {
        var data = AdvancePropertys.Find((i) => { return i.Type == type; });
        if (data == null)
        {
            data = new AdvancePropertyData();
            data.Type = type;
            AdvancePropertys.Add(data);
        }
        data.Value = value;
    }

    public float GetAdvancePropertyValue(UnitAdvancePropertyType type)
    {
        var data = AdvancePropertys.Find((i) => { return i.Type == type; });
        if (data != null)
        {
            return data.Value;
        }
        else
            return 0;
    }
}

public static class FightUnitExt
{
    /// <summary>
    /// True if another unit (different uid) in the list has the same Id and Star. Skills and 3-star
    /// units never merge.
    /// </summary>
    public static bool CanCombine(this List<FightUnit> units, FightUnit unit)
    {
        //技能类不能合成和移除
        if (unit.CardType == CardType.Skill)
        {
            return false;
        }
        //3星不能合成
        if (unit.Star == 3)
        {
            return false;
        }
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].UId != unit.UId && units[i].Id == unit.Id && 
                units[i].Star == unit.Star)
            {
                return true;
            }
        }
        return false;
    }

    public static FightUnit AddUnit(this List<FightUnit> units, FightUnit unit, ref List<int> shown)
    {
        // Removed positions are recorded in shown, and the merged unit is placed through the index
        // overload.
        if (units.CanCombine(unit))
        {
            var materials = units.FindAll((i) => { return i.Id == unit.Id && i.Star == unit.Star; });
            foreach (var item in materials)
            {
                units.Remove(item);
                shown.Add(item.Pos);
            }
            unit.Star += 1;
            return AddUnit(units, unit);
        }
        else
        {
            units.Add(unit);
        }
        return unit;
    }

    public static FightUnit AddUnit(this List<FightUnit> units, FightUnit unit, int index = -1)
    {
        // The merged unit takes the list index of the first material removed, keeping its slot.
        // Recursion continues merging upward.
        if (units.CanCombine(unit))
        {
            var materials = units.FindAll((i) => { return i.Id == unit.Id && i.Star == unit.Star; });
            foreach (var item in materials)
            {
                if (index < 0)
                {
                    index = units.IndexOf(item);
                }
                units.Remove(item);
            }
            unit.Star += 1;
            return AddUnit(units, unit, index);
        }
        else
        {
            if (index >= 0)
            {
                units.Insert(index, unit);
            }
            else
            {
                units.Add(unit);
            }
        }
        return unit;
    }

    public static int RemoveUnit(this List<FightUnit> units, int pos)
    {
        var unit = units.Find((i) => { return i.Pos == pos; });

        // Throws if no unit occupies pos. Returns the coin value refunded by the removed unit.
        var config = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(unit.Id);
        units.Remove(unit);
        return config.CastCoin;
    }

    public static void AddEnemy(this List<FightUnit> units, FightUnit unit, int minCount)
    {
        units.Add(unit);
    }

    public static List<FightUnit> Generate(int battleId, int coin, int enemyCount)
    {
        Debug.LogError("List<FightUnit> Generate ");
        List<FightUnit> target = new List<FightUnit>();
        BattleConfigData battleData = BaseRefDataSingleton<RefBattleConfigList, BattleConfigData>.Instance.Get(battleId);
        if (string.IsNullOrEmpty(battleData.UnitIds))
        {
            List<MonsterData> pool = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.GetPool(battleData.Quality, battleData.Race, battleData.Class);
            // The first pick is capped at an even share of the budget. Later picks may spend all
            // remaining coin. For example, 100 coin and 2 enemies cap the first pick at 50.
            int _cost = coin / enemyCount;
            while (pool.Count > 0)
            {
                var temp = pool.FindAll((i) => { return i.CastCoin <= _cost; });
                if (temp.Count == 0)
                {
                    break;
                }
                MonsterData monsterData = temp[RandomTool.Range(0, temp.Count)];

                // Pos temporarily holds CastCoin, used as a sort key for the most expensive units
                // first.
                target.AddEnemy(new FightUnit(monsterData.ID, level: GameControl.Instance.LevelData.Level) { Pos = monsterData.CastCoin }, enemyCount);
                coin -= monsterData.CastCoin;

                _cost = coin;

                // A hard limit of 20 units stops the loop even if coin remains.
                if (target.Count == 20)
                {
                    break;
                }
            }
            target.Sort((x, y) =>
            {
                return y.Pos.CompareTo(x.Pos);
            });
            //尝试实现合成升星
            for (int i = 0; i < target.Count; i++)
            {
                if (coin == 0)
                {
                    break;
                }
                if (target[i].Star != 3)
                {
                    var config = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(target[i].Id);
                    // Star-up costs charged here: 8x or 2x cost from 1 star, 6x from 2 star. These
                    // are less than the 3^(star-1) copy values used in the refund below.
                    if (target[i].Star == 1 && coin >= config.CastCoin * 8)
                    {
                        target[i].Star = 3;
                        coin -= config.CastCoin * 8;
                    }
                    else if (target[i].Star == 2 && coin >= config.CastCoin * 6)
                    {
                        target[i].Star = 3;
                        coin -= config.CastCoin * 6;
                    }
                    else if (target[i].Star == 1 && coin >= config.CastCoin * 2)
                    {
                        target[i].Star = 2;
                        coin -= config.CastCoin * 2;
                    }
                }
            }
            if (coin > 0 && target.Count > 0)
            {
                //把最后一个怪物移除出去
                FightUnit fightUnit = target[target.Count - 1];
                MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(fightUnit.Id);
                // Refunds the cheapest unit at cost × 3^(star−1), for example 10 coin at 2 stars
                // refunds 30, then buys the dearest single monster that fits at 3, 2 or 1 star.
                coin += monsterData.CastCoin * (int)Mathf.Pow(3, fightUnit.Star - 1);
                target.Remove(fightUnit);

                //1.重新挑选怪物 尝试挑出价值近似的怪物
                pool.Sort((x, y) =>
                {
                    return y.CastCoin.CompareTo(x.CastCoin);
                });
                monsterData = pool.Find((i) => { return i.CastCoin * 9 <= coin; });
                int star = 3;
                if (monsterData == null)
                {
                    monsterData = pool.Find((i) => { return i.CastCoin * 3 <= coin; });
                    star = 2;
                }
                if (monsterData == null)
                {
                    monsterData = pool.Find((i) => { return i.CastCoin <= coin; });
                    star = 1;
                }
                // If nothing in the pool fits the coin left, monsterData is null here and this
                // line throws.
                target.AddEnemy(new FightUnit(monsterData.ID, star, GameControl.Instance.LevelData.Level) { Pos = monsterData.CastCoin }, enemyCount);
                coin -= (int)(monsterData.CastCoin * Mathf.Pow(3, star - 1));
            }
        }
        else
        {
            // Fixed line-ups list ids separated by '|'. Unknown ids are skipped and no coin is
            // used.
            int[] ids = ValueParseTool.ToInts(battleData.UnitIds, '|');
            for (int i = 0; i < ids.Length; i++)
            {
                MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(ids[i]);
                if (monsterData != null)
                {
                    target.AddEnemy(new FightUnit(monsterData.ID, level: GameControl.Instance.LevelData.Level) { Pos = monsterData.CastCoin }, enemyCount);
                }
            }
        }
        return target;
    }

    public static void TestGenerate()
    {
        for (int j = 40; j < 60; j++)
        {
            FightData.GameEvent gameEvent = new FightData.GameEvent();
            gameEvent.Units = Generate(1, (j + 1) * 10, 2);
        }
    }

}

[System.Serializable]
public class AdvancePropertyData
{
    public UnitAdvancePropertyType Type;
    public float Value;
}
