/// <summary>
/// 用户数据名称
/// </summary>
public enum PlayfabUserDataName
{
    /// <summary>
    /// 上次战斗的房间名称
    /// </summary>
    LastBattleRoomName = 0,

    /// <summary>
    /// 上次战斗在哪个游戏模式
    /// Rank1
    /// </summary>
    LastBattleRoomType = 1,

    /// <summary>
    /// 上次战斗时间
    /// 用时间戳表示  （UtcNow.Ticks）
    /// </summary>
    LastBattleTime = 2,

}
