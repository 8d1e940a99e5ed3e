using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System;

/// <summary>
/// Runtime view of one owned equipment item: bag entry plus its config row, with derived stats,
/// costs and display strings.
/// </summary>
public class EquipInfo
{
    public long Id;                                //装备Id
    public int Lvl;                                 //装备等级
    public EquipData Data;
    private EquipLevelData lvlData = new EquipLevelData();
    public int sortNum;
    public List<int> Effects;
    private StringBuilder strAttr;
    private const string strAttrFormat ="(<color=#35FFABFF>↑+{0}</color>)";
    /// <summary>
    /// When data is null the config row is looked up by the item's Id; Data may still be null if no
    /// row matches, and later members then throw.
    /// </summary>
    public EquipInfo(PlayerBag.Item item, EquipData data = null)
    {
        Id = item.Uid;
        Lvl = item.Level;
        Data = data != null ? data : BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(item.Id);
        Effects = new List<int>();
        if (!string.IsNullOrEmpty(item.Effect))
        {
            Effects.AddRange(ValueParseTool.ToInts(item.Effect, '|'));
        }
        // The config's fixed effect always goes first, ahead of the rolled effects parsed from the
        // item's "|"-separated string.
        if (Data != null && !string.IsNullOrEmpty(Data.FixedEffect))
        {
            Effects.Insert(0, ValueParseTool.ToInt(Data.FixedEffect));
        }
    }

    public int Attack
    {
        get
        {
            return GetLevelValue( Data.Attack, LevelData.Attack,"Attack");
        }
    }

    public int Speed
    {
        get
        {
            return GetLevelValue(Data.Speed, LevelData.Speed,"Speed");
        }
    }

    public int Hp
    {
        get
        {
            return GetLevelValue(Data.Hp, LevelData.Hp,"Hp");
        }
    }

    public int Gold
    {
        get
        {
            return GetLevelValue(Data.Gold, LevelData.Gold,"Gold");
        }
    }
    public int Defense
    {
        get
        {
            return GetLevelValue(Data.Defense, LevelData.Defense,"Defense");
        }
    }


    public object Value { get; private set; }

    public int CostGD
    {
        // Upgrade gold cost is the base cost scaled by a per-level percentage, floored: UpgradeGD
        // 200 with CostGD 25 gives floor(200 * 1.25) = 250.
        get { return Mathf.FloorToInt(Data.UpgradeGD * (1 + LevelData.CostGD * .01f)); }
    }

    public int UpgradeMat
    {
        get { return Mathf.FloorToInt(Data.UpgradeMat * (1 + LevelData.CostMat * .01f)); }
    }

    public bool CanUpgrade { get; private set; }

    public EquipLevelData LevelData
    {
        get
        {
            // Reloads the level row only when Lvl has changed since the last read, so repeated
            // stat reads reuse the cached row.
            if (lvlData.Level != Lvl)
            {
                lvlData = BaseRefDataSingleton<RefEquipLevelList, EquipLevelData>.Instance.GetLevelData(Lvl);
            }
            return lvlData;
        }
    }

    public void RefreshSortNum(int _sortType)
    {
        // Quality first: higher quality sorts lower (earlier in ascending order), then higher Id,
        // then higher level. Quality 3, Id 120, Lvl 5 gives -300125.
        if (_sortType == 1)//品质优先
        {
            sortNum = Data.Quality * -100000 - Data.Id - Lvl;
        }
        else//品类优先
        {
            // Category first: type in the millions, quality in thousands, Id times ten, plus
            // level. Id above 99 or level 10 and up spills into the neighbouring field.
            sortNum = ((int)Data.EquipType) * 1000000 + Data.Id * 10 + Data.Quality * 1000 + Lvl;
        }
       
    }

    /// <summary>
    /// 判断能否进行合成，需要保证装备Id相同，并且装备的品质为可合成的品质
    /// </summary>
    /// <param name="other"></param>
    /// <returns></returns>
    public bool CanCombine(EquipInfo other)
    {
        // Only items below quality 5 that share the same config Id can be combined.
        return Data.Quality < 5 && Data.Id == other.Data.Id;
    }

    /// <summary>
    /// 获得装备效果描述
    /// </summary>
    /// <returns></returns>
    public string GetEffectDesc()
    {
        var desc = string.Empty;
        if (Effects != null)
        {
            foreach (var effect in Effects)
            {
                var data = BaseRefDataSingleton<RefEquipEffectList, EquipEffectData>.Instance.Get(effect);
                if (data != null)
                {
                    desc = desc + data.GetDesc() + '\n';
                }
            }
        }
        return desc;
    }


    public List<EquipEffectData> GetEffectData()
    {
        List<EquipEffectData> lst = new List<EquipEffectData>();
        if (Effects != null)
        {
            foreach (var effect in Effects)
            {
                var data = BaseRefDataSingleton<RefEquipEffectList, EquipEffectData>.Instance.Get(effect);
                if (data != null)
                {
                    lst.Add(data);
                }
            }
        }
        // Effects are returned in descending Type order, so their order differs from Effects.
        lst.Sort((a, b) =>
        {
            return b.Type.CompareTo(a.Type);
        });
        return lst;
    }




    /// <summary>
    /// 获得装备属性描述
    /// </summary>
    /// <returns></returns>
    public string GetAttrStr()
    {
        strAttr = new StringBuilder();
        // Reused by each Data.GetRange call below; each stat block overwrites both slots before
        // reading them.
        int[] rangeArray = new int[2];
        // At max level there is no next row, and the green increase hint is left out.
        EquipLevelData nextLevelData =Lvl >= Data.MaxLevel ? null : BaseRefDataSingleton<RefEquipLevelList, EquipLevelData>.Instance.GetLevelData(Lvl + 1);
        if (Data.Attack > 0)
        {
            Data.GetRange(Data.Attack, ref rangeArray);
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1301, Attack));
            if (nextLevelData != null)
            {
                // Increase hint is the value at the next level minus the value at the current
                // level.
                strAttr.Append(string.Format(strAttrFormat, GetLevelValue(Data.Attack, nextLevelData.Attack, "Attack") - GetLevelValue(Data.Attack, LevelData.Attack, "Attack")));
            }
            // Space separator between the current value and the range text.
            strAttr.Append(" ");//填充字符计算
            // Shows the range shifted by the current value: base 100 with range 90..110 and
            // current 120 shows 110..130.
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2096, Attack - (Data.Attack - rangeArray[0]), Attack + (rangeArray[1] - Data.Attack)));
            strAttr.Append('\n');
        }
        if (Data.Hp > 0)
        {
            Data.GetRange(Data.Hp, ref rangeArray);
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1302, Hp));
            if (nextLevelData != null)
            {
                strAttr.Append(string.Format(strAttrFormat, GetLevelValue(Data.Hp, nextLevelData.Hp, "Hp") - GetLevelValue(Data.Hp, LevelData.Hp, "Hp")));
            }
            strAttr.Append(" ");
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2096, Hp - (Data.Hp - rangeArray[0]), Hp + (rangeArray[1] - Data.Hp)));
            strAttr.Append('\n');
        }
        if (Data.Speed > 0)
        {
            Data.GetRange(Data.Speed, ref rangeArray);
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1303, Speed));
            if (nextLevelData != null)
            {
                strAttr.Append(string.Format(strAttrFormat, GetLevelValue(Data.Speed, nextLevelData.Speed, "Speed") - GetLevelValue(Data.Speed, LevelData.Speed, "Speed")));
            }
            strAttr.Append(" ");
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2096, Speed - (Data.Speed - rangeArray[0]), Speed + (rangeArray[1] - Data.Speed)));
            strAttr.Append('\n');
        }
        if (Data.Gold > 0)
        {
            Data.GetRange(Data.Gold, ref rangeArray);
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1304, Gold));
            if (nextLevelData != null)
            {
                strAttr.Append(string.Format(strAttrFormat, GetLevelValue(Data.Gold, nextLevelData.Gold, "Gold") - GetLevelValue(Data.Gold, LevelData.Gold, "Gold")));
            }
            strAttr.Append(" ");
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2096, Gold - (Data.Gold - rangeArray[0]), Gold + (rangeArray[1] - Data.Gold)));
            strAttr.Append('\n');
        }
        if (Data.Defense > 0)
        {
            Data.GetRange(Data.Defense, ref rangeArray);
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1305, Defense));
            if (nextLevelData != null)
            {
                strAttr.Append(string.Format(strAttrFormat, GetLevelValue(Data.Defense, nextLevelData.Defense, "Defense") - GetLevelValue(Data.Defense, LevelData.Defense, "Defense")));
            }
            strAttr.Append(" ");
            strAttr.Append(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2096, Defense - (Data.Defense - rangeArray[0]), Defense + (rangeArray[1] - Data.Defense)));
            strAttr.Append('\n');
        }
        return strAttr.ToString();
    }


    /// <summary>
    /// Returns the base value unchanged; the level value and key are ignored, so stats do not grow
    /// with level here.
    /// </summary>
    private int GetLevelValue(int _value,int _lvValue,string key)
    {
        var count = _value;
        return Mathf.CeilToInt(count);
    }






    /// <summary>
    /// 获得分解和继承所需材料
    /// </summary>
    /// <param name="gold"></param>
    /// <param name="mat"></param>
    public void GetResolveMatsNum(ref int gold, ref int mat,bool resolve = true)
    {
        // Sums the costs of every upgrade from level 1 up to the current level; a level-1 item
        // adds nothing.
        for (int lv = 1; lv < Lvl; lv++)
        {
            var lvData = BaseRefDataSingleton<RefEquipLevelList, EquipLevelData>.Instance.GetLevelData(lv);
            gold += Mathf.FloorToInt(Data.UpgradeGD * (1 + lvData.CostGD * .01f));
            mat += Mathf.FloorToInt(Data.UpgradeMat * (1 + lvData.CostMat * .01f));
        }
        // Salvage adds sell price and 10 per quality, then halves the lot: gold 300, SellGD 100,
        // mat 40, quality 2 gives 200 gold and 30 mat.
        if (resolve)
        {
            gold += Data.SellGD;
            mat += 10 * Data.Quality;
            gold = Mathf.RoundToInt(gold * 0.5f);
            mat = Mathf.RoundToInt(mat * 0.5f);
        }
    }

    /// <summary>
    /// 装备比较：type为2时先比较类型，然后 1.quality 2.level 3.id
    /// </summary>
    /// <param name="next"></param>
    /// <returns></returns>
    public int CompareTo(EquipInfo next, int type = 1)
    {
        if (type == 2)
        {
            if (Data.TypeString != next.Data.TypeString)
            {
                // Two different weapon types are not split by category and fall through to the
                // quality comparison.
                if (!(((Data.TypeString.Contains("Weapon") && next.Data.TypeString.Contains("Weapon")))))
                {
                    return Data.EquipTypeInt.CompareTo(next.Data.EquipTypeInt);
                }
            }


            if (Data.Quality != next.Data.Quality)
            {
                return -(Data.Quality.CompareTo(next.Data.Quality));
            }
            if (Lvl != next.Lvl)
            {
                return -(Lvl.CompareTo(next.Lvl));
            }
            return Data.Id.CompareTo(next.Data.Id);
        }
        else
        {
            if (Data.Quality != next.Data.Quality)
            {
                return -(Data.Quality.CompareTo(next.Data.Quality));
            }
            if (Lvl != next.Lvl)
            {
                return -(Lvl.CompareTo(next.Lvl));
            }
            return Data.Id.CompareTo(next.Data.Id);
        }

    }

    /// <summary>
    /// 检查是否可以进阶
    /// </summary>
    public void CheckUpgradable()
    {
        // Reset first so every early return leaves the flag false.
        CanUpgrade = false;
        if (Lvl >= Data.MaxLevel)
        {
            return;
        }
        // 材料
        var matId = Data.GetMaterialId();
        // Items without a valid material config can never upgrade.
        if (BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(matId) == null)
        {
            return;
        }
        if (BasePrefData<PlayerBag>.Instance.GetCount(matId) < UpgradeMat)
        {
            return;
        }
        // 铜钱
        if (!CommonFunction.CanBuyByGD(CostGD))
        {
            return;
        }
        CanUpgrade = true;
    }
}
