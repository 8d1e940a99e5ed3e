/*
 * Declares the four buff-shop item kinds, numbered from 1, so zero matches none of them.
 */
using UnityEngine;

public enum BuffShopItemType
{
    /// <summary>
    /// 金币加成类型 1
    /// </summary>
    GoldBuff = 1,

    /// <summary>
    /// 经验加成类型 2
    /// </summary>
    ExpBuff = 2,

    /// <summary>
    /// 名字框数量类型 3
    /// </summary>
    NameCardCount = 3,

    /// <summary>
    /// 喇叭数量类型 4
    /// </summary>
    HornCount = 4,
}
