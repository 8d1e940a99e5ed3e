/// <summary>
/// Skill notifications: animation end (0) is separate from logic end (1).
/// </summary>
public enum NtfMsg_Skill
{
    /// <summary>
    /// 技能动画结束
    /// </summary>
    SkillAniFinish=0,

    /// <summary>
    /// 技能逻辑结束
    /// </summary>
    SkillLogicFinish=1,
}
