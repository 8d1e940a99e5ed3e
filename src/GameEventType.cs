/*
 * Map events that boost the player, from gold and stats to revive, crit and cooldown; members are
 * numbered implicitly from None at zero.
 */
using UnityEngine;

public enum GameEventType
{
    None,
    GameEventAddGold,        //增加金币
    GameEventAddHealth,      //增加生命值
    GameEventAddAttack,      //增加攻击力
    GameEventRevive,         //复活
    GameEventSuck,           //吸血
    GameEventCrit,           //暴击
    GameEventAddAttackDistance,     //增加攻击距离
    GameEventConfuse,        //混乱点地
    GameEventCDReduce,       //技能冷却减少
    GameEventAddMaxHp,        //增加生命上限
}
