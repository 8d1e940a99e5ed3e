/// <summary>
/// Damage formulas a skill can use, each reading its first parameter as a flat amount or a
/// percentage. Values jump from 2 to 8, so 3–7 name no member.
/// </summary>
public enum DamageType
{
    /// <summary>
    /// 固定伤害
    /// 参数1：伤害数值
    /// </summary>
    Fixed = 0,
    /// <summary>
    /// 攻击者生命值百分比伤害
    /// 参数1：对方已损失血量的百分比
    /// </summary>
    SelfHpPercent = 1,
    /// <summary>
    /// 目标血量百分比伤害
    /// 参数1：对方已损失血量的百分比
    /// </summary>
    TargetHpPercent = 2,
    /// <summary>
    /// 攻击者最大生命值百分比伤害
    /// 参数1：对方已损失血量的百分比
    /// </summary>
    SelfMaxHpPercent = 8,
    /// <summary>
    /// 目标最大血量百分比伤害
    /// 参数1：对方已损失血量的百分比
    /// </summary>
    TargetMaxHpPercent = 9,
    /// <summary>
    /// 攻击力伤害百分比
    /// 参数1：攻击力百分比
    /// </summary>
    AttackPercent = 10
}
