/// <summary>
/// Skill group notify keys raised by colliders and moves.
/// </summary>
public static class SkillEvent
{
    /// <summary>
    /// 技能完成: the group's SkillLogicFinish key
    /// </summary>
    public const ushort SkillFinish = SkillSystemInfo.ENDALL;
}
