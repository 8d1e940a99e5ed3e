using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Like SkillPart_TargetAttack but aims at the group's current tv.TarUnit and waits while that is
/// null, with no range check.
/// </summary>
public class SkillPart_WaitTargetAttack : SkillPartBase
{
    public float attackDis;
    public float delayAttackTime;
    public SkillDamageTarget damageTarget;
    List<BuffData> buffs = new List<BuffData>();
    public bool needAddBuff = true;
    public SkillPart_WaitTargetAttack(SkillGroupBase _belongGroup, SkillPartConditionBase condition, float delayTime, SkillDamageTarget target = SkillDamageTarget.Enemy) : base(_belongGroup, condition)
    {
        damageTarget = target;
        delayAttackTime = delayTime;
        if (damageTarget == SkillDamageTarget.Enemy || damageTarget == SkillDamageTarget.All || damageTarget == SkillDamageTarget.SameSide)
        {
            if (tv.skillConfigData.SkillBuff.Length > 0)
                buffs.AddRange(BaseSingleton<BuffManager>.Ins.GetBuffDatas(tv.BelongUnit, tv.TarUnit, tv.skillConfigData.SkillBuff));
        }
    }

    public override void Start()
    {
        if (tv.TarUnit!=null && delayAttackTime <= 0)
        {
            Attack();
            End();
        }
    }

    public override void Action()
    {
        // The delay only counts down while a target exists, so a missing target pauses the wait.
        if (tv.TarUnit != null)
        {
            if (delayAttackTime > 0)
            {
                delayAttackTime -= tv.BelongUnit.UnitDeltaTime;
            }
            if (delayAttackTime <= 0)
            {
                Attack();
                End();
            }
        }
    }

    public override void End()
    {
        base.End();
    }

    void Attack()
    {
        
        int value = GameControl.Instance.CalAttackValue(tv.BelongUnit, tv.skillConfigData);
        tv.TarUnit.OnDamage(GetValue(value), tv.BelongUnit);
        // Buffs are applied only if the damage did not kill the target.
        if (buffs.Count > 0 && tv.TarUnit!=null && !tv.TarUnit.Dead)
        {
            tv.TarUnit.buffSystem.Add(BaseSingleton<BuffManager>.Ins.GetBuffEntitys(tv.TarUnit, buffs,null,tv.CurLv));
        }
        ShowHit();

    }

    void ShowHit()
    {
        if (tv.skillConfigData.SkillHitEffectObjName.Length > 0)
        {
            GameObject hit = GamePool.Ins.GetGO(tv.skillConfigData.SkillHitEffectObjName, true, GamePool.PoolType.Prefab);
            hit.transform.localScale = Vector3.one;
            hit.transform.position = tv.TarUnit.transform.position;
            // The hit effect is returned to the pool after 1500 ms.
            TimerSystem.Inst.AddTimer(1500, new Callback(() =>
            {
                GamePool.Ins.RecycleGO(hit.name, hit.transform);
            }), false);
        }
    }

}
