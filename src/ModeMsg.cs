/// <summary>
/// Game-mode message ids numbered 401–412, so they never overlap the 100-range fight messages. They
/// cover game start, master checks, deaths, warnings, state sync, settlement, countdown end and
/// disconnect lists.
/// </summary>
public enum ModeMsg
{
    GameStart = 401,
    CheckMaster = 402,
    PlayerDie = 403,
    DropArea = 404,
    /// <summary>
    /// 展示警告消息（用于报团怪出生、点亮陷阱提醒）
    /// </summary>
    ShowWarning=405,
    /// <summary>
    /// 同步模式状态
    /// </summary>
    SendModeState = 406,
    /// <summary>
    /// 结算团队
    /// </summary>
    CalculateFightTask = 407,
    /// <summary>
    /// 结算团队
    /// </summary>
    CalculateFightTasks = 408,
    /// <summary>
    /// 倒计时结束
    /// </summary>
    CountDownOver = 409,
    /// <summary>
    /// 获取当前掉线列表
    /// </summary>
    GetDisConnectList = 410,
    /// <summary>
    /// 游戏模式状态改变消息
    /// </summary>
    GameModeStateChange = 411,
    MonsterDie = 412
}
