/// <summary>
/// Skill animation slots: NONE at 0, ONE–SIX at 1–6, JUMP at 7.
/// </summary>
public enum SkillAniNumber
{
    NONE = 0,
    ONE = 1,
    TWO = 2,
    THREE = 3,
    FOUR = 4,
    FIVE = 5,
    SIX = 6,
    JUMP = 7
}
