/// <summary>
/// Skill group notify keys (SkillGroupBase.Init): ENDATK = 0 marks the animation finished,
/// ENDALL = 1 ends the skill's logic.
/// </summary>
public static class SkillSystemInfo
{
    public const ushort ENDATK = 0;
    public const ushort ENDALL = 1;
}
