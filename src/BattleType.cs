/// <summary>
/// 游戏模式
/// </summary>
public enum BattleType
{
    //战盟战
    Guild = 0,

    //匹配战
    Rank = 1,

    //房间战
    CustomRoom = 2,

    //机器人测试战
    Robot = 3,
    /// <summary>
    /// Game modes use explicit numbers; Warlock sits at 9, leaving 4–8 unassigned.
    /// </summary>
    Warlock = 9
}
