using UnityEngine;

/// <summary>
/// 用于存储游戏进度的预制数据类,包括玩家等级、经验、金币、技能等信息
/// </summary>
[System.Serializable]
public class GameProgressData : BasePrefData<GameProgressData>
{
   /// <summary>
   /// IsStore and the fields below are returned to their declared starting values by Clear; a new
   /// field needs a matching line there.
   /// </summary>
   public bool IsStore = false; //是否存储
   public int PlayerLevel;//玩家等级
   public float FightExpPercent = 0f; //战斗中经验进度

   public int GameExp = 0; //游戏经验
   public int Gold = 0; //金币

   public string PassiveSkill; //被动技能配置
   public string LearnSkill; //玩家已升级技能

   public int Health; //生命值
   public int MaxHealth; //最大生命值

   public int LevelId; //关卡ID
   public string Equip; //装备信息

   public int ReviveCount = 0; //已经复活次数
   public string SoloRewardStrs;//额外奖励字段
   /// <summary>
   /// The five steps run in this fixed order; each currently has an empty body, so calling SaveData
   /// changes no field.
   /// </summary>
   public void SaveData()
   {
      //基础数据
      SetBaseData();
      //已获得被动技能
      SetPassiveSkill();
      //已升级技能
      SetLearnSkill();
      //装备效果
      SetEquipEffect();
      //玩家经验以及战斗奖励
      SetExpAndRewardList();
   }

   private void SetBaseData()
   {
   }

   private void SetPassiveSkill()
   {
   }

   private void SetLearnSkill()
   {
   }

   private void SetEquipEffect()
   {
   }

   private void SetExpAndRewardList()
   {
   }

   /// <summary>
   /// Strings are reset to empty rather than null, so callers reading them after Clear get a
   /// non-null value.
   /// </summary>
   public void Clear()
   {
      IsStore = false;
      PlayerLevel = 0;
      FightExpPercent = 0;
      GameExp = 0;
      Gold = 0;
      PassiveSkill = string.Empty;
      LearnSkill = string.Empty;
      Health = 0;
      MaxHealth = 0;
      LevelId = 0;
      Equip = string.Empty;
      ReviveCount = 0;
      SoloRewardStrs = string.Empty;
   }
}
