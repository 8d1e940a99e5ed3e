using System.Collections.Generic;
using System;
using UnityEngine;

public class DailyShopData : BasePrefData<DailyShopData>
{
    /// <summary>
    /// Daily refresh allowance, restored whenever a new day is detected.
    /// </summary>
    public static int RefreshCount = 3;
    public static int ItemCount = 3;

    protected override void OnLoad()
    {
        base.OnLoad();
        // Day-change check runs against network time, not the device clock.
        SingletonManager.Ins.OnGetNetWebTimeStamp((dt) => IsTimeOut(dt), false);
    }

    [Serializable]
    public class Info
    {
        public int Uid;
        public int DailyShopId;
        public int RewardType;
        public string RewardParam;
        public bool Purchased;
        public int Name;
        public float Discount = 1;
    }
    public long Timespan = 0;
    public List<Info> Data = new List<Info>();
    public int Count = 0;

    public bool IsTimeOut(long now)
    {
        // A new day is detected when at least one day has passed since Timespan. Timespan starts
        // at 0, so the first check always refreshes.
        if (CommonFunction.GetDays(now, Timespan) >= 1)
        {
            Count = RefreshCount;
            Timespan = now;
            Refresh();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Rebuilds one entry per shop config row, discarding purchase flags, then saves.
    /// </summary>
    public void Refresh()
    {
        Data.Clear();
        List<DailyShopConfigData> list = BaseRefDataSingleton<RefDailyShopConfigList, DailyShopConfigData>.Instance.refList;
        for (int i = 0; i < list.Count; i++)
        {
            var item = list[i];
            Data.Add(CreateInfo(item));
        }
        Save();
    }

    Info CreateInfo(DailyShopConfigData configData)
    {
        Info info = new Info();
        // Uid equals the config id, so Purchased relies on config ids being unique.
        info.Uid = configData.ID;
        info.DailyShopId = configData.ID;
        if (configData.ItemType == (int)DailyShopConfigType.CommonItem)
        {
            info.RewardType = (int)RewardType.Gold;
            info.RewardParam = configData.ItemParam;
            info.Name = configData.Name;
        }
        else if (configData.ItemType == (int)DailyShopConfigType.EntryItem)
        {
            info.RewardType = (int)RewardType.Card;
            int quality = (int)SkillQuality.RareQuality;
            // Range(1, 6) yields 1 to 5, so Epic quality comes out 4 times in 5 and Rare 1 time in
            // 5.
            int rdm = UnityEngine.Random.Range(1, 6);
            if (rdm > 1)
            {
                quality = (int)SkillQuality.EpicQuality;
            }

            // Takes the first result, so the random pick must return at least one unit for this
            // quality.
            int card = GameControl.Instance.RandomRoleFightUnits(quality.ToString(), CardType.None, 1)[0].Id;
            if (card > 10000)
            {
                SkillConfigData skillConfigData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(card);
                info.Name = skillConfigData.NameKey;
            }
            else
            {
                MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(card);
                info.Name = monsterData.NameKey;
            }
            // The reward parameter is "cardId_count": five copies here and one copy for the epic
            // item.
            info.RewardParam = card.ToString() + "_5";
        }
        else if (configData.ItemType == (int)DailyShopConfigType.EpicItem)
        {
            info.RewardType = (int)RewardType.Card;
            // Raw qualities 4 and 5, with 5 chosen 4 times in 5.
            int quality = 4;

            int rdm = UnityEngine.Random.Range(1, 6);
            if (rdm > 1)
            {
                quality = 5;
            }
            int card = GameControl.Instance.RandomRoleFightUnits(quality.ToString(), CardType.None, 1)[0].Id;
            if (card > 10000)
            {
                SkillConfigData skillConfigData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(card);
                info.Name = skillConfigData.NameKey;
            }
            else
            {
                MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(card);
                info.Name = monsterData.NameKey;
            }
            info.RewardParam = card.ToString() + "_1";
        }
        return info;
    }

    /// <summary>
    /// Marks only the first entry with a matching Uid. An unknown id is ignored without saving.
    /// </summary>
    public void Purchased(int id)
    {
        for (int i = 0; i < Data.Count; i++)
        {
            if (id == Data[i].Uid)
            {
                Data[i].Purchased = true;
                Save();
                break;
            }
        }
    }
}
