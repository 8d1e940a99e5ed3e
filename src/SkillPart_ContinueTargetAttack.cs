using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>		
/// 只对一个目标进行伤害
/// </summary>
public class SkillPart_ContinueTargetAttack : SkillPartBase
{
    private float ittTime = 0.4f;//两次伤害的间隔时间
    public Unit targetUnit;
    public SkillDamageTarget damageTarget;
    private float counter = 0;
    private int counterInt = 0;
    private float curAttack;
    private List<BuffData> buffs = new List<BuffData>();
    public bool needAddBuff = true;
    //最大增加倍率,倍率从1-power
    private float power = 11.67f;
    //时间轴
    private Vector2 addTimeRange = new Vector2(0, 5);
    private float timing = 0f;
    private float paramA;
    private float paramB;
    public SkillPart_ContinueTargetAttack(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Unit tarU, float _itttime = 0.4f, SkillDamageTarget target = SkillDamageTarget.Enemy)
        : base(_belongGroup, condition)
    {
        this.ittTime = _itttime;
        damageTarget = target;
        targetUnit = tarU;
        if (damageTarget == SkillDamageTarget.Enemy || damageTarget == SkillDamageTarget.All || damageTarget == SkillDamageTarget.SameSide)
        {
            if (tv.skillConfigData.SkillBuff.Length > 0)
            {
                buffs.AddRange(BuffManager.Ins.GetBuffDatas(tv.BelongUnit, tv.TarUnit, tv.skillConfigData.SkillBuff));
            }
        }
        counterInt = 0;
        counter = 0;
        timing = 0;
        // A line through (0,1) and (5,11.67): A = 2.134 and B = 1, so at 2.5 s the damage is about
        // 6.3x.
        paramA = (power - 1) / (addTimeRange.y - addTimeRange.x);
        paramB = power - addTimeRange.y * paramA;
    }

    public override void Start()
    {
        Attack();
    }

    public override void Action()
    {
        //目标死亡或者自己死亡，则不进行伤害
        if (tv.BelongUnit != null && !tv.BelongUnit.Dead && !targetUnit.Dead)
        {
            // Unit time is used, so the caster's time scale changes the hit rate.
            counter += tv.BelongUnit.UnitDeltaTime;
            timing += tv.BelongUnit.UnitDeltaTime;
            if (counter > ittTime)
            {
                // Subtracting keeps the leftover time, so the hit interval stays even.
                counter -= ittTime;
                Attack();
            }
        }
        else
        {
            End();
        }
    }
    public override void End()
    {
        base.End();
        tv.Notify.broadcast(1);
    }
    void Attack()
    {
        // Leaving the skill's range ends the channel before any damage is dealt.
        if (CommonFunction.GetDisBetweenTwoUnit(targetUnit, tv.BelongUnit, false) > tv.skillConfigData.SkillRange)
        {
            End();
            return;
        }
        counterInt++;
        int tmpAttack = GameControl.Instance.CalAttackValue(tv.BelongUnit, tv.skillConfigData); ;
        // Clamped so damage never drops below 1x or rises above power.
        tmpAttack = Mathf.RoundToInt(tmpAttack * Mathf.Clamp(paramA * timing + paramB, 1, power));
        targetUnit.OnDamage(tmpAttack, tv.BelongUnit);
        if (buffs.Count > 0 && targetUnit != null && !targetUnit.Dead)
            targetUnit.buffSystem.Add(BuffManager.Ins.GetBuffEntitys(targetUnit, buffs, null,tv.CurLv));
        ShowHit();
    }
    void ShowHit()
    {
        if (tv.skillConfigData.SkillHitEffectObjName.Length > 0)
        {
            var go = GamePool.Ins.GetGO(tv.skillConfigData.SkillHitEffectObjName, true, GamePool.PoolType.Prefab);
            go.transform.localScale = Vector3.one;
            go.transform.position = targetUnit.transform.position;
            TimerSystem.Inst.AddTimer(1500, () =>
            {
                GamePool.Ins.RecycleGO(go.name, go.transform, false);
            });
        }
    }
}
