/// <summary>
/// Events a level can offer, numbered from 1: card refresh, replace, sell, upgrade and clone, chest
/// picks, coin gain and recruit modifiers; zero names none.
/// </summary>
public enum LevelEventType
{
    //刷新8张卡
    Refresh = 1,
    //替换卡片
    Unit_Replace = 2,
    //出售卡片
    Unit_Sell = 3,
    //升级卡片
    Unit_Upgrade = 4,
    //复制卡片
    Unit_Clone = 5,
    //单选宝箱
    UnitChest_Once = 6,
    //重新抽选宝箱
    UnitChest_Refresh = 7,
    //双选宝箱
    UnitChest_Twice = 8,
    //获得金币
    Coin_1 = 9,
    //屏蔽一张卡片
    Recruit_CutOff = 10,
    //免费次数加１
    Recruit_FreeTwice = 11,
    //金币减半
    Recruit_CoinReduction = 12,
    //刷新折扣
    Recruit_RefreshReduction = 13,
}
