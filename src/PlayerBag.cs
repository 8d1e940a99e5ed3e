using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 玩家背包
/// </summary>
public class PlayerBag : BasePrefData<PlayerBag>
{
    /// <summary>
    /// One Item type holds both equipment (unique Uid, Level) and stackable materials (Number); Set
    /// and GetCount look up by Id, the equip methods by Uid.
    /// </summary>
    [Serializable]
    public class Item
    {
        public long Uid;                //uid
        public int Id;                  //装备Id
        public int Level;               //等级
        public string Attr;             //金木水火土 配置表读取列
        public string Effect;           //技能属性
        public int Number = 0;          //碎片、材料数量
    }

    public List<Item> Data = new List<Item>();

    public bool IsUnlock;

    /// <summary>
    /// 增加装备
    /// </summary>
    public void AddEquip(long uid, int equipId, int lvl, bool newFlag = true)
    {
        // A duplicate uid is ignored entirely: no effect roll, no season-pass broadcast and no new
        // flag.
        if (Data.FindIndex(i => i.Uid == uid) >= 0)
        {
            return;
        }

        var item = new PlayerBag.Item
        {
            Uid = uid,
            Id = equipId,
            Level = lvl
        };

        // Effect and Attr are filled from the equipment table before the item enters the list.
        BaseRefDataSingleton<RefEquipList, EquipData>.Instance.GetNewEffect(equipId, ref item.Effect, ref item.Attr);
        Data.Add(item);
        
        // Passing newFlag false, as the starting gear does, skips task progress, quality reports
        // and the red dot.
        if (newFlag)
        {
            EquipData tmp_equip = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(equipId);
            if (tmp_equip != null)
            {
                // Ring, necklace and bracelet all count toward the GetRing task; any type other
                // than these and armor counts as a weapon.
                if (tmp_equip.EquipType == EquipType.Ring || tmp_equip.EquipType == EquipType.Necklace || tmp_equip.EquipType == EquipType.Bracelet)
                {
                    SeasonPass.Broadcast(SeasonPass.TaskType.GetRing, tmp_equip.Quality.ToString(), 1);
                }
                else if (tmp_equip.EquipType == EquipType.Armor)
                {
                    SeasonPass.Broadcast(SeasonPass.TaskType.GetArmor, tmp_equip.Quality.ToString(), 1);
                }
                else
                {
                    SeasonPass.Broadcast(SeasonPass.TaskType.GetWeapon, tmp_equip.Quality.ToString(), 1);
                }

                if (tmp_equip.Quality == 3)
                {
                    EventReportManager.Ins.Report(ReportType.Equip_Uncommon_Count, "1");
                }
                else if (tmp_equip.Quality == 4)
                {
                    EventReportManager.Ins.Report(ReportType.Equip_Epic_Count, "1");
                }
                else if (tmp_equip.Quality == 5)
                {
                    EventReportManager.Ins.Report(ReportType.Equip_Legendary_Count, "1");
                }
            }

            SetNewEquipFlag(uid);
        }
    }

    /// <summary>
    /// The first call, even one clearing a flag, unlocks the equip scroll button. The red dot
    /// refreshes only when the set actually changes.
    /// </summary>
    public void SetNewEquipFlag(long uid, bool add = true)
    {
        if (!IsUnlock)
        {
            IsUnlock = true;
            Messenger<string>.Broadcast("UnlockScrollButton", "Equip");
        }
        
        if (NewFlags.Contains(uid))
        {
            if (!add)
            {
                NewFlags.Remove(uid);
                Messenger<string>.Broadcast("RefreshRedDot_EQUIP", NewFlags.Count > 0 ? "New" : string.Empty);
            }
        }
        else if (add)
        {
            NewFlags.Add(uid);
            Messenger<string>.Broadcast("RefreshRedDot_EQUIP", NewFlags.Count > 0 ? "New" : string.Empty);
        }
    }

    public bool CheckNewEquipFlag(long id)
    {
        return NewFlags.Contains(id);
    }

    public void ClearNewFlag()
    {
        NewFlags.Clear();
    }

    public List<long> NewFlags = new List<long>();

    /// <summary>
    /// 装备强化
    /// </summary>
    public EquipInfo UpgradeEquip(long id)
    {
        var equip = Data.Find(i => i.Uid == id);
        if (equip == null)
        {
            return null;
        }

        var oldLvl = equip.Level;
        var dataId = equip.Id;
        var equipData = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(dataId);
       
        // equipData is not null-checked here; an Id missing from the table fails on this line.
        if (oldLvl >= equipData.MaxLevel)
        {
            Debug.LogError("装备超过最大等级");
            return null;
        }
        // Level is raised by exactly one per call and saved straight away.
        equip.Level++;
        Save();
        return new EquipInfo(equip, equipData);
    }

    /// <summary>
    /// 移除装备
    /// </summary>
    public void Remove(long uid)
    {
        // Removal does not save and does not touch PlayerData.Equips or NewFlags.
        Data.RemoveAll(i => i.Uid == uid);
    }

    public Item Get(long uid)
    {
        return Data.Find(i => i.Uid == uid);
    }

    public void Set(int id, int num)
    {
        // Only the first item with this Id is updated; a new entry takes the current time as its
        // Uid.
        var itemData = Data.Find(i => i.Id == id);
        if (itemData == null)
        {
            Data.Add(new PlayerBag.Item { Uid = CommonFunction.GetNowLongTime(), Id = id, Number = num });
        }
        else
        {
            itemData.Number = num;
        }
    }

    public int GetCount(int id)
    {
        // Sums Number over every entry sharing the Id, so equipment entries contribute zero.
        return Data.Where(i => i.Id == id).Sum(i => i.Number);
    }
}
