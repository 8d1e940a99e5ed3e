using System.Collections.Generic;

/// <summary>
/// 玩家技能包
/// </summary>
public class PlayerSkill : BasePrefData<PlayerSkill>
{
    public List<int> Used = new List<int>();
    public List<Info> Data = new List<Info>();


    public bool Exist(int id)
    {
        foreach (Info info in Data)
        {
            if (info.Id == id)
            {
                return true;
            }
        }
        return false;
    }

    public Info Get(int id)
    {
        for(int i = 0; i < Data.Count; i++)
        {
            if (Data[i].Id == id)
            {
                return Data[i];
            }
        }
        // A missing id yields a new detached Info with Id set; it is not added to Data until Add
        // or Upgrade stores it.
        return new Info { Id = id };
    }

    public int GetLevel(int id)
    {
        // Returns the table's starting level, not the player's current level.
        return BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(id).InitialLevel;
    }

    public void Add(int id, int num)
    {
        var info = Get(id);
        // A skill not yet in Data starts at its table's initial level.
        if (!Exist(id))
        {
            var cfg = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(id);
            info.Id = id;
            info.Lv = cfg.InitialLevel;
        }
        info.Num += num;
        // Remove-then-add moves the entry to the end of Data and prevents duplicate entries per
        // id.
        Data.RemoveAll(i => i.Id == id);
        Data.Add(info);
    }

    public bool Upgrade(SkillConfigData data)
    {
        var localInfo = Get(data.ID);
        var needGlod = BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.GetCost(localInfo.Lv, data.Quality, UpgradeParms.Gold);
        var needCard = BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.GetCost(localInfo.Lv, data.Quality, UpgradeParms.Card);
        // Gold and cards are both checked before either is spent, so a failed upgrade changes
        // nothing.
        if (BasePrefData<PlayerData>.Instance.Gold >= needGlod && localInfo.Num >= needCard)
        {
            CommonFunction.ProcessingPlayerGold(needGlod, false, UnityEngine.Vector3.zero, null, "升级卡牌");
            localInfo.Num -= needCard;
            localInfo.Lv += 1;
            Data.RemoveAll(i => i.Id == data.ID);
            Data.Add(localInfo);
            Save();
            return true;
        }
        return false;
    }

    public void SetUsed(List<int> value)
    {
        Used = value;
        Save();
    }

    protected override void OnLoad()
    {
        base.OnLoad();
        // Guarantees these three skills exist after every load; Num 0 leaves their counts
        // unchanged.
        Add(10001, 0);
        Add(10002, 0);
        Add(10003, 0);
    }
}
