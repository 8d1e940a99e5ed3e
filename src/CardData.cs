using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Saved record of owned cards. Ids up to 10000 are looked up as monsters, larger ids as skills.
/// </summary>
public class CardData : BasePrefData<CardData>
{
    protected override void OnLoad()
    {
        base.OnLoad();
        // A card counts as not owned while its level is 0. Config entries marked Own == 1 are
        // granted at their initial level on every load, so newly added starter cards reach
        // existing saves.
        foreach (var item in BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList)
        {
            var owned = Get(item.ID);
            if (owned.Lv == 0 && item.Own == 1)
            {
                Data.Add(new Info() { Id = item.ID, Lv = item.InitialLevel });
            }
        }
        foreach (var item in BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList)
        {
            var owned = Get(item.ID);
            if (owned.Lv == 0 && item.Own == 1)
            {
                Data.Add(new Info() { Id = item.ID, Lv = item.InitialLevel });
            }
        }
        GameConfig.Instance.TestCard();
        Save();
    }

    public List<Info> Data = new List<Info>();

    /// <summary>
    /// Never returns null. An unknown id yields a fresh Info with Lv 0 that is not in Data, so
    /// callers must add it themselves before changes persist.
    /// </summary>
    public Info Get(int id)
    {
        for (int i = 0; i < Data.Count; i++)
        {
            if (id == Data[i].Id)
                return Data[i];
        }
        return new Info() { Id = id };
    }

    public bool AddNum(int id, int number)
    {
        var info = Get(id);
        // Lv 0 means the card was not in Data. The Info from Get is new and gets appended here.
        // Owned cards are changed in place.
        if (info.Lv == 0)
        {
            info.Id = id;
            info.Num = number;
            if (id <= 10000)
            {
                var config = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(id);
                // A monster with CastCoin 0 is rejected and nothing is saved. Skills have no such
                // check.
                if (config.CastCoin == 0)
                {
                    return false;
                }
                info.Lv = config.InitialLevel;
            }
            else
            {
                var config = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(id);
                info.Lv = config.InitialLevel;
            }
            Data.Add(info);
        }
        else
            info.Num += number;
        Save();
        return true;
    }

    public bool Upgrade(int id)
    {
        int quality = 1;
        if (id > 10000)
        {
            // Find returns null for an unknown id, so reading Quality throws. The id must exist in
            // the matching config list.
            quality = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.Find((i) => { return i.ID == id; }).Quality;
        }
        else
        {
            quality = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.Find((i) => { return i.ID == id; }).Quality;
        }
        var info = Get(id);
        // Both gold and card-copy costs are read for the current level before it is incremented.
        var cost = BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.GetCost(info.Lv, quality, UpgradeParms.Gold);
        var card = BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.GetCost(info.Lv, quality, UpgradeParms.Card);
        if (PlayerData.Instance.Gold >= cost && info.Num >= card)
        {
            CommonFunction.ProcessingPlayerGold(cost, false, Vector3.zero, null, "升级卡牌");
            info.Num -= card;
            info.Lv++;
            // The entry is removed by id and re-appended. This also covers an Info from Get that
            // was never in Data, so exactly one entry per id remains. The card moves to the end of
            // the list.
            Data.RemoveAll((Info i) => { return i.Id == id; });
            Data.Add(info);
            Save();
            // Experience is looked up for the new level, after the increment.
            var exp = BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.GetCost(info.Lv, quality, UpgradeParms.Exp);
            CommonFunction.AddNewReward(new RewardData() { RewardType = (int)RewardType.Exp, RewardParam = exp.ToString() }, 1f, null, "升级卡牌");
            return true;
        }
        return false;
    }
}

[Serializable]
public class Info
{
    public int Id;
    public int Lv;
    public int Num;

    /// <summary>
    /// Property value scaled by this card's level.
    /// </summary>
    public int GetValue(int value)
    {
        return CommonFunction.GetPropertyValue(value, Lv);
    }

    public string GetUpgradeValue(int value)
    {
        // Shows a +10% preview (floored) while the level is below the number of upgrade config
        // rows. For example, 57 is shown as "57 +5". At or past that count, only the plain value
        // is shown.
        if (Lv < BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.refList.Count)
        {
            int value1 = CommonFunction.GetPropertyValue(value, Lv);
            return string.Format("{0} <color=#8EDB5E>+{1}</color>", value1, Mathf.FloorToInt(value1 * 0.1f));
        }
        else
            return GetValue(value).ToString();
    }
}
