/// <summary>
/// Conditions an AI unit can test, from spotting enemies to full charge.
/// </summary>
public enum AIConditionType
{
    NULL,
    SeeEnemy,
    LostEnemy,
    ExistEnemy,
    InAttackDistance,
    CanMove,
    OutOfAttackDistance,
    CanAttack,
    WaitForStand,
    WalkTime,
    ChargeFullPower,
}
