using System;
using System.Collections.Generic;

/// <summary>
/// 玩家成长天赋
/// </summary>
public class TalentData : BasePrefData<TalentData>
{
    public int Level;
    public List<Info> Data = new List<Info>();

    /// <summary>
    /// Level is the total count of upgrades across all talents, raised on every call.
    /// </summary>
    public void Upgrade(int Id)
    {
        var temp = Data.Find(d => d.Id == Id);
        if (temp == null)
        {
            Data.Add(new Info { Id = Id, Level = 1});
        }
        else
        {
            temp.Level++;
        }
        Level++;
        Save();
    }

    /// <summary>
    /// Demoting an unknown Id still lowers the total, and nothing stops either count from going
    /// below zero.
    /// </summary>
    public void Demotion(int Id)
    {
        var temp = Data.Find(d => d.Id == Id);
        if (temp != null)
        {
            temp.Level--;
        }
        Level--;
        Save();
    }

    public int GetValue(TalentEffectType type)
    {
        var info = Data.Find(d => d.Id == (int)type);
        if (info == null || info.Level == 0)
            return 0;

        var talentEffect = BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>.Instance.Get(info.Id);
        if (talentEffect == null)
            return 0;

        // Level 1 gives BaseValue; each further level adds Upgarde. With base 5, step 2 and level
        // 3 the value is 9.
        return talentEffect.BaseValue + (info.Level -1 )* talentEffect.Upgarde;
    }

    public Info GetInfo(int Id)
    {
        return Data.Find(d => d.Id == Id);
    }

    [Serializable]
    public class Info
    {
        public int Id;
        public int Level;
    }
}
