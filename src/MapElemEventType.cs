/// <summary>
/// 格子事件类型
/// </summary>
public enum MapElemEventType
{
    /// <summary>
    /// Cell event kinds. None is -1, so a default zero value reads as MapElemEventMonster rather
    /// than no event; 6 is skipped between Wish and Chest.
    /// </summary>
    None = -1,          //无事件
    MapElemEventMonster = 0,        //普通怪物事件
    MapElemEventBoss = 1,           //Boss事件
    MapElemEventFriend = 2,         //路边Npc
    MapElemEventRandom = 3,         //随机事件
    MapElemEventHotSpring = 4,      //温泉
    MapElemEventWish = 5,           //祈愿池子
    MapElemEventChest = 7,          //宝箱奖励
    MapElemEventGold = 8,           //金币奖励
    MapElemEventDiamond = 9,        //钻石奖励
    MapElemEventEnergy = 10,        //体力奖励
    MapElemEventEquip = 11,
    MapElemEventPort = 12,
}
