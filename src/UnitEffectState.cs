/// <summary>
/// Indexes into Unit.UnitState, each a counter of the buffs holding that state. Raw indexes in
/// use: 0 Push, 2 Freeze, 3 immune to control, 4 Numbness, 5 Invincible, 6 Rage.
/// </summary>
public enum UnitEffectState
{
    /// <summary>
    /// 减速: a slowed unit skips the hit flash and dies with the ice effect
    /// </summary>
    IceAsh = 1,
    /// <summary>
    /// 冰冻
    /// </summary>
    Frozon = 2,
    /// <summary>
    /// 麻痹
    /// </summary>
    Stun = 4,
    /// <summary>
    /// 无敌
    /// </summary>
    Invincible = 5
}
