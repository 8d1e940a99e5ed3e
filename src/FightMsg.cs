/// <summary>
/// 战斗状态相关消息
/// </summary>
public enum FightMsg
{
    /// <summary>
    /// 改变战斗状态
    /// </summary>
    ChangeFightState=100,

    /// <summary>
    /// Fight messages start at 100; FightState is a separate two-value fight flag.
    /// </summary>
    UseSkill=101,
}

public enum FightState
{
    Fight,

    UnFight,
}
