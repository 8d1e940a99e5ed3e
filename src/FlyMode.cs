/// <summary>
/// 飞行模式
/// </summary>
public enum FlyMode
{
    /// <summary>
    /// 跟踪
    /// </summary>
    FollowTarget,
    /// <summary>
    /// 跟踪后有回调
    /// </summary>
    FollowTargetCallBack,
    /// <summary>
    /// 线性
    /// </summary>
    Line,
    /// <summary>
    /// 抛物线跳跃
    /// </summary>
    JumpFly,
    /// <summary>
    /// 乒乓飞行
    /// </summary>
    PingPongFly,
    /// <summary>
    /// 斜角飞行
    /// </summary>
    AngleFly
}
