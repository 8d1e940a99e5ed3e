/*
 * Declares the equipment effect kinds, numbered explicitly from 1 to 14, covering stat
 * percentages, permanent gains on kill, chance-based crit, life steal and stun, damage over time,
 * chained damage and cloning.
 */
using UnityEngine;

/// <summary>
/// No member is zero, so a default-initialized value matches no effect; because each value is
/// written out, a new member needs an unused number above 14.
/// </summary>
public enum EquipEffectType
{
    /// <summary>
    /// 被动技
    /// </summary>
    PassiveData=1,
    /// <summary>
    /// 生命百分比
    /// </summary>
    HpPercent = 2,
    /// <summary>
    /// 攻击力百分比
    /// </summary>
    AttackPercent = 3,
    /// <summary>
    /// 速度百分比
    /// </summary>
    SpeedPercent = 4,
    /// <summary>
    /// 金币获得百分比
    /// </summary>
    GoldPercent = 5,
    /// <summary>
    /// 防御百分比
    /// </summary>
    DefensePercent = 6,
    /// <summary>
    /// 倍数的暴击伤害
    /// </summary>
    ProbDamageMultipler = 7,
    /// <summary>
    /// 概率的吸血伤害
    /// </summary>
    ProbDamageVampire = 8,
    /// <summary>
    /// 击杀并永久提高相应的生命百分比
    /// </summary>
    KillAndLiftHpPercent = 9,
    /// <summary>
    /// 击杀并永久提高相应的攻击力百分比
    /// </summary>
    KillAndLiftAttackPercent = 10,
    /// <summary>
    /// DOT伤害（每秒造成最大生命值百分比的伤害
    /// </summary>
    Dot = 11,
    /// <summary>
    /// 随机概率眩晕
    /// </summary>
    ProbStun=12,
    /// <summary>
    /// 造成连锁伤害
    /// </summary>
    Chain = 13,
    /// <summary>
    /// 分身
    /// </summary>
    Division=14,
}
