/*
 * Declares the reward kinds a player can receive, from energy and currencies to keys, equipment,
 * skills, chests, cards and experience.
 */
using UnityEngine;

/// <summary>
/// Values are implicit, running from Energy at 0 to GetRandomCard at 12, so a default RewardType
/// reads as Energy, and reordering members shifts every later number.
/// </summary>
public enum RewardType
{
    /// <summary>
    /// 体力
    /// </summary>
    Energy,
    /// <summary>
    /// 金币
    /// </summary>
    Gold,
    /// <summary>
    /// 钻石
    /// </summary>
    Diamond,
    /// <summary>
    /// 金钥匙
    /// </summary>
    Key_1,
    /// <summary>
    /// 银钥匙
    /// </summary>
    Key_2,
    /// <summary>
    /// 武器
    /// </summary>
    Equip,
    /// <summary>
    /// 技能
    /// </summary>
    Skill,
    /// <summary>
    /// 宝箱
    /// </summary>
    Chest,
    /// <summary>
    /// 物品
    /// </summary>
    Item,
    /// <summary>
    /// 卡牌
    /// </summary>
    Card,
    /// <summary>
    /// 新宝箱
    /// </summary>
    NewChest,
    /// <summary>
    /// 经验
    /// </summary>
    Exp,
    /// <summary>
    /// 随机卡牌, param = number of cards
    /// </summary>
    GetRandomCard
}
