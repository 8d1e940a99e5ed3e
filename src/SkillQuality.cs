/// <summary>
/// Card qualities as RandomRoleFightUnits takes them.
/// </summary>
public enum SkillQuality
{
    /// <summary>
    /// 稀有
    /// </summary>
    RareQuality = 3,
    /// <summary>
    /// 史诗
    /// </summary>
    EpicQuality = 4
}
