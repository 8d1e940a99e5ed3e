using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 玩家数据
/// </summary>
public class PlayerData : BasePrefData<PlayerData>
{
    public string Uid;

    /// <summary>
    /// 注册日期
    /// </summary>
    public long RegisterDate;

    /// <summary>
    /// 登录日期
    /// </summary>
    public long LoginDate;

    public long BuyEnergyDate;

    public int BuyEnergyCount;

    /// <summary>
    /// 登录天数
    /// </summary>
    public int LoginNum;

    public int LoginNumGlobal;

    public long LoginDataGlobal;

    #region 货币
    /// <summary>
    /// 金币
    /// </summary>
    public long Gold;

    /// <summary>
    /// 宝石
    /// </summary>
    public int Diamond;
    #endregion
    #region     
    /// <summary>
    /// 玩家等级
    /// </summary>
    public int Level;

    /// <summary>
    /// 经验值
    /// </summary>
    public int Exp;
    #endregion
    #region
    /// <summary>
    /// 体力当前值
    /// </summary>
    public int Energy;

    /// <summary>
    /// 体力恢复倒计时
    /// </summary>
    public long EnergyCounter;

    /// <summary>
    /// 体力已获得次数
    /// </summary>
    public int Energy_AdCount;

    /// <summary>
    /// 体力恢复倒计时
    /// </summary>
    public long EnergyAdCounter;
    #endregion
    #region 宝箱
    /// <summary>
    /// 钻石宝箱次数
    /// </summary>
    public int DiamondChestCount;

    /// <summary>
    /// 钻石宝箱计时器
    /// </summary>
    public long DiamondChestTime;

    /// <summary>
    /// 免费金币宝箱次数
    /// </summary>
    public int FreeGoldChestCount;

    /// <summary>
    /// 免费金币宝箱计时器
    /// </summary>
    public long FreeGoldChestTime;

    /// <summary>
    /// 史诗宝箱次数
    /// </summary>
    public int EpicChestCount;

    /// <summary>
    /// 史诗宝箱计时器
    /// </summary>
    public long EpicChestTime;

    public int EpicChestGuarant;

    public int ChestKey_1;

    public int ChestKey_2;
    #endregion
    #region
    public int HandGuideLevel;
    #endregion
    #region 卡包扭蛋
    public bool IsUnLockChest;

    public int CurrentLevel;

    public int LastReward;

    public bool GameClear;

    public int EndlessCount;

    public long EndlessTime;

    public int ReviveFree;
    #endregion

    #region 技能、装备使用信息

    #region 技能使用信息

    public SkillJson[] HasLearnSkill;

    #endregion

    #region 装备使用信息

    public List<Equip> Equips = new List<Equip>();

    [Serializable]
    public class Equip
    {
        public string Pos;
        public long Uid;
    }

    #endregion

    #endregion

    #region 功能方法

    /// <summary>
    /// 增加经验值
    /// </summary>
    /// <param name="addExp">经验值</param>
    public void AddExp(int addExp)
    {
        addingExp(addExp);
        Save();
    }

    /// <summary>
    /// 玩家经验值添加
    /// </summary>
    /// <param name="addExp"></param>
    private void addingExp(int addExp)
    {
        int tempAddExp = 0;
        // The row whose Id equals the current Level supplies the threshold; a Level with no row
        // makes tempLevelData null.
        LevelUpData tempLevelData = BaseRefDataSingleton<RefLevelUpList, LevelUpData>.Instance.refList.Find((LevelUpData o) => {
            return o.Id == Level;
        });
        if (tempLevelData != null && Exp + addExp >= tempLevelData.LvlUpExp)
        {
            int currLevelExp = Exp;
            Level += 1;
            tempAddExp = (Exp + addExp) - tempLevelData.LvlUpExp;
            Exp = 0;
            GameControl.Instance.OnPlayerLvUpgrade(Level - 1, Level, currLevelExp, tempLevelData.LvlUpExp);
            addingExp(tempAddExp);
        }
        else
        {
            int currLevelExp = Exp;
            Exp += addExp;
            GameControl.Instance.OnPlayerExpAdd(Level, currLevelExp, Exp);
        }
    }

    public void SetDefault()
    {
        Uid = CommonFunction.GetDeviceUniqueId();
        Diamond = 0;
        Gold = 0;
        // Test starting values from GameConfig override the zero defaults only when positive.
        if (GameConfig.Instance.新号测试宝石 > 0)
        {
            Diamond = GameConfig.Instance.新号测试宝石;
        }
        if (GameConfig.Instance.新号测试金币 > 0)
        {
            Gold = GameConfig.Instance.新号测试金币;
        }

        Level = 1;
        Exp = 0;

        // Each slot is assigned before its item exists in the bag; Uid 1 and 2 match the AddEquip
        // calls that follow.
        UseEquip(EquipType.SubWeapon.ToString() + "_1", 1);
        BasePrefData<PlayerBag>.Instance.AddEquip(1, 10001, 1, false);
        UseEquip(EquipType.Weapon.ToString() + "_1", 2);
        BasePrefData<PlayerBag>.Instance.AddEquip(2, 20004, 1, false);

        CurrentLevel = 1;

        RegisterDate = CommonFunction.GetLongTime(DateTime.Now);//注册时间
        LoginDate = 0;
        LoginNum = 0;

        // This setter saves GameSettings separately from PlayerData.
        GameSettings.SystemLanguage = CommonFunction.GetDeviceLanguage();

        Save();
    }

    /// <summary>
    /// A position holds at most one entry; a uid of 0 or less just empties the slot.
    /// </summary>
    public void UseEquip(string pos, long uid)
    {
        Equips.RemoveAll(i => i.Pos == pos);
        if (uid > 0)
        {
            Equips.Add(new Equip { Pos = pos, Uid = uid });
        }
    }

    public bool IsEquiped(long uid)
    {
        return Equips.Find(i => i.Uid == uid) != null;
    }

    public void ExchangeEquip(long oldUid, long newUid)
    {
        // oldUid must currently be equipped, otherwise item is null and both branches fail.
        var item = Equips.Find(i => i.Uid == oldUid);
        if (newUid > 0)
        {
            item.Uid = newUid;
        }
        else
        {
            Equips.Remove(item);
        }
        Save();
    }

    public string GetEquipPart(long uid)
    {
        var item = Equips.Find(i => i.Uid == uid);
        if (item != null)
        {
            return item.Pos;
        }
        return string.Empty;
    }

    public long GetEquipUid(string pos)
    {
        var item = Equips.Find(i => i.Pos == pos);
        if (item != null)
        {
            return item.Uid;
        }
        // 0 means the position is empty, matching UseEquip treating uids of 0 or less as no item.
        return 0;
    }
    #endregion

    public override void Save(bool third = false)
    {
        base.Save(third);
    }

    [Serializable]
    public class SkillJson
    {
        public bool IsCombineSkill;
        public string SkillId;

        public SkillJson(string skillId, bool isCombineSkill)
        {
            IsCombineSkill = isCombineSkill;
            SkillId = skillId;
        }
    }


}
