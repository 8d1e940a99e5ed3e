/*
 * A component with no start, update or hit behaviour whose only effect is returning 1 from
 * ComponentOnDeath, where the base returns 0.
 */
using UnityEngine;

public class UnitComponent_DelayDeathCheck : UnitComponentBase
{
    public const int ID = 4;
    public UnitComponent_DelayDeathCheck(Unit unit) : base(unit)
    {

    }
    public override float ComponentOnDeath()
    {
        return 1f;
        
    }
    public override void ComponentOnHit(int _damage, Unit fromU)
    {
        
    }
    public override void ComponentStart()
    {
        
    }
    public override void ComponentUpdate()
    {
    }
}
