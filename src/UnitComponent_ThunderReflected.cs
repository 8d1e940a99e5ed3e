/*
 * Strikes back at attackers. When the unit is hit by a living unit standing closer than 4, a
 * pooled thunder effect is spawned at the attacker and recycled after 1.5 s. A buff built from
 * this unit is added to the attacker, and damage scaled by this unit's level and star is dealt to
 * it.
 */
using UnityEngine;

public class UnitComponent_ThunderReflected : UnitComponentBase
{
    public const int ID = 7;

    GameObject thunderGo;
    
    public UnitComponent_ThunderReflected(Unit unit):base(unit)
    {

    }

    public override void ComponentOnHit(int _damage, Unit fromU)
    {
        // Hits that come with no attacker unit trigger nothing.
        if (fromU != null && !fromU.Dead && CommonFunction.GetDisBetweenTwoUnit(fromU, belongUnit,true) < 4)
        {
            GameObject thunder = GamePool.Ins.GetGO("20027_2", true, GamePool.PoolType.Prefab);
            thunder.transform.localScale = Vector3.one;
            thunder.transform.position = fromU.transform.position;

            TimerSystem.Inst.AddTimer(1500, delegate () {
                GamePool.Ins.RecycleGO(thunder.name, thunder.transform);
            });

            fromU.buffSystem.Add(BaseSingleton<BuffManager>.Ins.GetBuffEntitys(fromU, BaseSingleton<BuffManager>.Ins.GetBuffDatas(belongUnit, fromU, "5:0.5"), null, belongUnit.FightUnit.Level));
            fromU.OnDamage(CommonFunction.GetPropertyValue(75, belongUnit.FightUnit.Level, belongUnit.FightUnit.Star, 0.1f), belongUnit);
        }
    }

    public override void ComponentStart()
    {
        
    }

    public override void ComponentUpdate()
    {

    }
}
