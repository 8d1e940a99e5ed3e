/// <summary>
/// 伤害作用于谁
/// </summary>
public enum SkillDamageTarget
{
    /// <summary>
    /// 对方
    /// </summary>
    Enemy = 0,
    /// <summary>
    /// 同边
    /// </summary>
    SameSide = 1,
    /// <summary>
    /// 所有
    /// </summary>
    All = 2,
    /// <summary>
    /// 玩家全体
    /// </summary>
    PlayerAll = 3,
    /// <summary>
    /// 电脑全体
    /// </summary>
    ComputerAll = 4,
}
