/// <summary>
/// Skill group notify keys raised by skill parts.
/// </summary>
public static class NotifyEvent
{
    /// <summary>
    /// 技能结束: the group's SkillLogicFinish key
    /// </summary>
    public const ushort SkillEnd = SkillSystemInfo.ENDALL;
}
