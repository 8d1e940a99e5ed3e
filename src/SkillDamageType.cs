/// <summary>
/// 伤害类型
/// </summary>
public enum SkillDamageType
{
    /// <summary>
    /// 单次
    /// </summary>
	Once = 0,
    /// <summary>
    /// 一直重复
    /// 攻速为间隔时间，持续时间是参数1
    /// </summary>
	Stay = 1
}
