using System;
using System.Collections.Generic;
using UnityEngine;

#region AIConfig


[Serializable]
public class AIConfigData
{
    public int ID;
    public string AIDes;
    public int Priority;
    public string AIParam;
    public string ConditionConfig;
}
public class RefAIConfigList : BaseRefDataSingleton<RefAIConfigList, AIConfigData>
{
    protected override string AssetPath => "AIConfig";

    public AIConfigData Get(int ID)
    {
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            if (refList[i].ID == ID)
            {
                return refList[i];
            }
        }

        return null;
    }
}
#endregion
#region BattleConfig


[Serializable]
public class BattleConfigData
{
    public int ID;
    public string Name;
    public string Desc;
    public string Icon;
    public string Quality;
    public string Race;
    public string Class;
    public string UnitIds;
}
public class RefBattleConfigList : BaseRefDataSingleton<RefBattleConfigList, BattleConfigData>
{
    protected override string AssetPath => "BattleConfig";

    public BattleConfigData Get(int ID)
    {
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            if (refList[i].ID == ID)
            {
                return refList[i];
            }
        }

        return null;
    }
}
#endregion
#region DailyShopConfig


[Serializable]
public class DailyShopConfigData
{
    public int ID;
    public string Cost;
    public string FixedIcon;
    public int Quality;
    public int ItemType;
    public string ItemParam;
    public int Name;
    public string Mark;
}
public class RefDailyShopConfigList : BaseRefDataSingleton<RefDailyShopConfigList, DailyShopConfigData>
{
    protected override string AssetPath => "DailyShopConfig";

    public DailyShopConfigData Get(int ID)
    {
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            if (refList[i].ID == ID)
            {
                return refList[i];
            }
        }

        return null;
    }
}
#endregion
#region DiamondCostConfig


[Serializable]
public class DiamondCostConfigData
{
    public int ID;
    public string Mark;
    public int Cost;
}
public class RefDiamondCostConfigList : BaseRefDataSingleton<RefDiamondCostConfigList, DiamondCostConfigData>
{
    protected override string AssetPath => "DiamondCostConfig";

    public DiamondCostConfigData Get(int ID)
    {
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            if (refList[i].ID == ID)
            {
                return refList[i];
            }
        }

        return null;
    }
}
#endregion
#region Drop


[Serializable]
public class DropData
{
    public int Id;
    public int Type;
    public int Level;
    public int RewardId;
    public int Chance; //掉落概率
    public int Quality;
}
public class RefDropList : BaseRefDataSingleton<RefDropList, DropData>
{
    protected override string AssetPath => "Drop";

    public DropData Get(int Id)
    {
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            if (refList[i].Id == Id)
            {
                return refList[i];
            }
        }

        return null;
    }

    private int                rndCounter;
    private List<DropData> rndPool = new List<DropData>();

    /// <summary>
    /// Weighted pick by Chance among rows of this type at or below playerLevel. Example: weights
    /// 10, 30, 60 and a roll of 35 skip the first two (35-10=25, 25-30&lt;0) and return the second.
    /// </summary>
    public DropData Random(int type, int playerLevel, int minQuality = 0)
    {
        rndPool.Clear();
        rndCounter = 0;

        //先筛选符合条件的
        foreach (var data in refList)
        {
            if (data.Level <= playerLevel && data.Type == type)
            {
                // Only a row with Quality still 0 is resolved, and the resolved value is written
                // back into the shared table row, so later calls skip this step for it.
                if (minQuality>0&&data.Quality==0)
                {
                    var dataReward = RefRewardList.Instance.Get(data.RewardId);
                    // RewardType 5 rows take their quality from the equipment named in
                    // RewardParam; every other row is set to quality 1.
                    if (dataReward!=null&&dataReward.RewardType==5)
                    {

                        var dataEquip = RefEquipList.Instance.Get(ValueParseTool.ToInt(dataReward.RewardParam));
                        if (dataEquip!=null)
                        {
                            data.Quality = dataEquip.Quality;
                        }
                        //装备最低品质
                        if (dataEquip == null || dataEquip.Quality < minQuality)
                        {
                            continue;
                        }
                    }
                    else
                    {
                        data.Quality = 1;
                    }
                }

                rndPool.Add(data);
                rndCounter += data.Chance;
            }
        }

        //计算本轮随机数
        rndCounter = UnityEngine.Random.Range(0, rndCounter);

        //从符合条件的池子中随机
        foreach (var data in rndPool)
        {
            rndCounter -= data.Chance;
            if (rndCounter < 0)
            {
                return data;
            }
        }

        // Reached only when every Chance in the pool is zero or less; an empty pool throws here.
        return rndPool[0];
    }

    /// <summary>
    /// Unlike Random, quality is resolved for every row and the minQuality filter then also covers
    /// non-equipment rows and rows resolved earlier.
    /// </summary>
    public DropData RandomWithGuarant(int type, int playerLevel, int minQuality = 0)
    {
        rndPool.Clear();
        rndCounter = 0;

        //先筛选符合条件的
        foreach (var data in refList)
        {
            if (data.Level <= playerLevel && data.Type == type)
            {
                if (data.Quality==0)
                {
                    var dataReward = RefRewardList.Instance.Get(data.RewardId);
                    if (dataReward!=null&&dataReward.RewardType==5)
                    {
                        var dataEquip = RefEquipList.Instance.Get(ValueParseTool.ToInt(dataReward.RewardParam));
                        if (dataEquip!=null)
                        {
                            data.Quality = dataEquip.Quality;
                        }
                    }
                    else
                    {
                        // Non-equipment rewards count as quality 4 here, against 1 in Random;
                        // whichever method meets a row first fixes its stored Quality for both.
                        data.Quality = 4;
                    }
                }
                if (minQuality <= 0 || data.Quality >= minQuality)
                {
                    rndPool.Add(data);
                    rndCounter += data.Chance;
                }
            }
        }

        //计算本轮随机数
        rndCounter = UnityEngine.Random.Range(0, rndCounter);

        //从符合条件的池子中随机
        foreach (var data in rndPool)
        {
            rndCounter -= data.Chance;
            if (rndCounter < 0)
            {
                return data;
            }
        }

        return rndPool[0];
    }
}
#endregion
#region EquipEffect


[Serializable]
public class EquipEffectData
{
    public int Id;
    public int Type;
    public string Value;
    public string Description;
    public string Description_English;
    public string Description_Traditional;

    /// <summary>
    /// Only "Chinese" and "Chinese2" use Description; every other language falls back to
    /// Description_English, and Description_Traditional is never read.
    /// </summary>
    public string GetDesc()
    {
        var lang = GameSettings.SystemLanguage;
        switch (lang)
        {
            case "Chinese":
            case "Chinese2":
                //GetValue 返回一个数组表示各个参数段 1|2|3|4...
                return string.Format(Description, GetValue());
            default:
                //还未支持的语言
                return string.Format(Description_English, GetValue()); ;
        }
    }
    private string[] GetValue()
    {
        // Each '|' part fills one {n} slot in order; a format slot past the last part throws
        // FormatException.
        return Value.Split('|');
    }
}
public class RefEquipEffectList : BaseRefDataSingleton<RefEquipEffectList, EquipEffectData>
{
    protected override string AssetPath => "EquipEffect";
    public EquipEffectData Get(int Id)
    {
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            if (refList[i].Id == Id)
            {
                return refList[i];
            }
        }

        return null;
    }
}

/// <summary>
/// 装备词条触发器
/// </summary>
public class EquipEffectTrigger
{
    public EquipEffectType Type;
    public EquipType EquipType;

    public int Interval;
    public int Probability; //触发几率
    public float Value; //触发时的效果数值
    public float Duration; //效果持续时间

    public int TriggerCount; //有限制效果-触发次数计数
    public int ValueLimit; //有限制效果-数值上限

    public int CheckCount; //检查次数统计
    public EquipEffectTrigger(EquipEffectData data, EquipType type)
    {
        Type = (EquipEffectType)data.Type;
        EquipType = type;
    }
    /// <summary>
    /// 按次数和概率来判定是否触发
    /// </summary>
    /// <returns></returns>
    private bool IsFired()
    {
        CheckCount++;
        if (ValueLimit > 0)
        {
            // Stops once the total granted, TriggerCount times Value, reaches the cap: with Value
            // 5 and ValueLimit 20, no trigger after the fourth.
            if (TriggerCount * Value >= ValueLimit)
            {
                return false;
            }
        }
        //当前为触发次数 && 概率触发
        if (CheckCount % Interval == 0 && RandomTool.Range(1, 101) <= Probability)
        {
            TriggerCount++;
            return true;
        }

        return false;
    }

    public bool IsEffectiveOnDeath()
    {
        return Type == EquipEffectType.KillAndLiftAttackPercent
               || Type == EquipEffectType.KillAndLiftHpPercent;
    }

    public void Check(EquipType type, ref float damageRate, ref List<SkillEffect> skillEffectList)
    {
        // Stun and Dot from an unslotted or sub-weapon effect apply only when the attacking slot
        // is the same type; other effects apply from any slot.
        if (EquipType == EquipType.None || EquipType == EquipType.SubWeapon)
        {
            //副武器对主武器的词条效果生效
            switch (Type)
            {
                case EquipEffectType.ProbStun:
                case EquipEffectType.Dot:
                    if (EquipType != type)
                    {
                        return;
                    }

                    break;
            }
        }

        // The slot filter runs first so a rejected hit does not advance CheckCount.
        if (!IsFired())
        {
            return;
        }

        switch (Type)
        {
            case EquipEffectType.ProbDamageMultipler:
                // Value is a multiplier added as its excess over 1, so 1.5 adds 0.5 to damageRate.
                damageRate += (Value - 1);
                break;
            case EquipEffectType.ProbDamageVampire:
                skillEffectList.Add(
                    new SkillEffect()
                    {
                        effectType = SkillEffectType.RecoverHP,
                        buffTarget = SkillEffect.BuffTargetType.Atker,
                        effectValue = Value * 0.01f,
                        damageType = DamageType.SelfMaxHpPercent,
                        effectTime = 0.001f,
                        effectInterval = -1f,
                        buffProbability = 100f
                    });
                break;
            case EquipEffectType.Dot:
                skillEffectList.Add(
                    new SkillEffect()
                    {
                        skillId = 69.ToString(),
                        buffTarget = SkillEffect.BuffTargetType.Beattacker,
                        buffProbability = 100f,
                        damageType = DamageType.AttackPercent,
                        effectType = SkillEffectType.Dot,
                        effectValue = Value * 0.01f,
                        effectTime = Duration,
                        effectInterval = 0.25f,
                        FxName = "109042",
                    }
                );
                break;
            case EquipEffectType.ProbStun:
                skillEffectList.Add(
                               new SkillEffect()
                               {
                                   skillId = 52.ToString(),
                                   buffTarget = SkillEffect.BuffTargetType.Beattacker,
                                   buffProbability = 100f,
                                   effectType = SkillEffectType.Stun,
                                   effectValue = 1f,
                                   effectTime = Duration,
                                   effectInterval = 0.25f,
                                   FxName = "109041",
                                   SuperpositionMax = 0,
                               }
                           );
                break;
            case EquipEffectType.KillAndLiftHpPercent:
            case EquipEffectType.KillAndLiftAttackPercent:
                //由于该效果仅当杀死目标后生效，故处理流程有所不同，所以放在其他函数处理，这里不予理会
                break;
        }
    }
}
#endregion
#region EquipLevel


[Serializable]
public class EquipLevelData
{
    public int Level; //属性数值百分比，具体的公式参考策划表格
    public int Attack;
    public int Speed;
    public int Hp;
    public int Defense;
    public int Gold;

    public int CostGD;
    public int CostMat;
}
public class RefEquipLevelList : BaseRefDataSingleton<RefEquipLevelList, EquipLevelData>
{
    protected override string AssetPath => "EquipLevel";

    public EquipLevelData Get(int Level)
    {
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            if (refList[i].Level == Level)
            {
                return refList[i];
            }
        }

        return null;
    }
    
    public EquipLevelData GetLevelData(int lvl)
    {
        for (int i = 0; i < refList.Count; i++)
        {
            if (lvl == refList[i].Level)
            {
                return refList[i];
            }
        }

        return null;
    }
}
#endregion
#region EquipList

[Serializable]
public class EquipData
{
    // 获取装备类型
    public EquipType EquipType
    {
        // TypeString must match an EquipType name exactly, or Enum.Parse throws on every read.
        get { return (EquipType)Enum.Parse(typeof(EquipType), TypeString); }
    }
    public int EquipTypeInt
    {
        get { return (int)Enum.Parse(typeof(EquipType), TypeString); }
    }

    public int Id;
    public string TypeString;

    public string ModeName;
    public string IconName;

    public int Quality; //装备品质

    public int MaxLevel; //最大强化等级
    public int UpgradeGD; //升级消耗金币系数
    public int UpgradeMat; //升级消耗材料系数
    public int SellGD; //出售增加金币系数
    public int Price; //出售价格

    public string Name;
    public string Desc;

    public string Name_zhTW;
    public string Desc_zhTW;
    public string Name_enUS;
    public string Desc_enUS;
    public string SkillId;

    //装备词条
    public string FixedEffect;
    public string RandomEffect;

    //各属性 10级时装备属性上限
    public int Attack;
    public int Speed;
    public int Hp;
    public int Defense;
    public int Gold;

    private const float Ratio = 0.2f;

    public string Name_Local
    {
        get
        {
            var lang = GameSettings.SystemLanguage;
            switch (lang)
            {
                case "Chinese":
                case "Chinese2":
                    return Name;
                default:
                    return Name_enUS;
            }
        }
    }
    public string Desc_Local
    {
        get
        {
            var lang = GameSettings.SystemLanguage;
            switch (lang)
            {
                case "Chinese":
                case "Chinese2":
                    return Desc;
                default:
                    return Desc_enUS;
            }
        }
    }

    /// <summary>
    /// range must already hold at least two elements; each bound is rounded up, so 10 gives 8 and
    /// 12, and 7 gives 6 and 9.
    /// </summary>
    public void GetRange(int value, ref int[] range)
    {
        //立即获取属性上下限
        range[0] = Mathf.CeilToInt(value * (1 - Ratio));
        range[1] = Mathf.CeilToInt(value * (1 + Ratio));
    }

    public int GetMaterialId()
    {
        switch (EquipType)
        {
            case EquipType.Weapon:
            case EquipType.SubWeapon:
                return 3001;//武器
            case EquipType.Armor:
                return 3002;//衣服
            case EquipType.Ring:
                return 3003;//戒子
            case EquipType.Necklace:
                return 3004;//项链
            case EquipType.Bracelet:
                return 3005;//手环
            default:
                return 0;//杂货
        }
    }
}
public class RefEquipList : BaseRefDataSingleton<RefEquipList, EquipData>
{
    protected override string AssetPath => "Equip";
    public EquipData Get(int Id)
    {
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            if (refList[i].Id == Id)
            {
                return refList[i];
            }
        }

        return null;
    }

    public List<EquipData> GetEquipsByType(string type ,int quality)
    {
        var list = new List<EquipData>();
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            var eachEquip = refList[i];
            if(eachEquip.Quality==quality && eachEquip.TypeString == type)
            {
                list.Add(eachEquip);
            }
        }
        return list;
    }

    public EquipData RandomData(string type, int minQuality = 0,int maxQuality = 5)
    {
        var candidates = new List<EquipData>();
        for (int i = 0, count = refList.Count; i < count; i++)
        {
            var equip = refList[i];
            // With no type given, only equipment whose type sorts below Weapon is eligible.
            if (!string.IsNullOrEmpty(type) || equip.EquipType < EquipType.Weapon)
            {
                //随机非幸运装备的情况下，类型相同
                if (string.IsNullOrEmpty(type) || equip.TypeString == type)
                {
                    //随机稀有度要求
                    if (equip.Quality >= minQuality && equip.Quality <= maxQuality)
                    {
                        //同一波次内不允许出现相同的候选装备 - 策划需求
                        if (type != "Material")
                        {
                            // The last pick is kept across calls, so the filter compares against
                            // the previous call's result too.
                            diff = Math.Abs(equip.Id - lastRandomId);
                            //按照配置表的要求，武器 防具 首饰部分的装备的差值在6000以上
                            //羽毛0-1 挖矿工具0-2 最大差值计算为 0 - 6001
                            //宠物 6300 - 6001 = 299 表示宠物endId 与 羽毛Id 之间的差值 不予通过
                            if (diff < 6000 && diff % 1000 == 0)
                            {
                                continue;//check failed , continue sift another
                            }
                        }
                        candidates.Add(equip);
                    }
                }
            }
        }

        // Throws if no equipment passes the filters, since Range on an empty list gives index 0.
        var hit = candidates[RandomTool.Range(0, candidates.Count)];
        lastRandomId = hit.Id;
        return hit;
    }
    private int lastRandomId;
    private int diff;

    ///获取新的词条
    public void GetNewEffect(int equipId,ref string effect,ref string value)
    {
    }
}
#endregion
