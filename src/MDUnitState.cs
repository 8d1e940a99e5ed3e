/// <summary>
/// Indexes into Unit.UnitState set by buffs; they share the slots of UnitEffectState.
/// </summary>
public enum MDUnitState
{
    /// <summary>
    /// 减速, the same slot as UnitEffectState.IceAsh
    /// </summary>
    Freeze = UnitEffectState.IceAsh,
    /// <summary>
    /// 免控: BuffSystem.Add rejects slow, freeze, push and numbness
    /// </summary>
    Uninterruptible = 3,
    /// <summary>
    /// 龙卷风
    /// </summary>
    Boss = 7
}
