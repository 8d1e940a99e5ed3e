/// <summary>
/// Unit notify keys; kept apart from the skill group keys 0 and 1.
/// </summary>
public static class FightEvent
{
    /// <summary>
    /// Carries a FightState; UnitComponent_UnFightStateRecoverHp resets its clock on Fight.
    /// </summary>
    public const ushort ResetUnAttackAndWalkTime = 100;
    /// <summary>
    /// UnitComponent_Charge resets its charge.
    /// </summary>
    public const ushort AfterAttackSkillOrInItemSkill = 101;
}
