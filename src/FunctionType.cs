/// <summary>
/// Function kinds: damage calculation at 1, general-purpose at 2.
/// </summary>
public enum FunctionType
{
    /// <summary>
    /// 伤害计算
    /// 传参：isAdvantage, attacker, target, isStiff, firstTime, advantageSkill
    /// </summary>
	Damage=1,

    /// <summary>
    /// 通用方法 
    /// </summary>
	Function=2
}
