using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Skill part that deals one hit to a fixed target after an optional delay, then ends itself.
/// </summary>
public class SkillPart_TargetAttack : SkillPartBase
{
    public Unit targetUnit;
    public float attackDis;
    public float delayAttackTime;
    public SkillDamageTarget damageTarget;
    List<BuffData> buffs = new List<BuffData>();
    public bool needAddBuff = true;
    public bool needHitShake = false;
    public SkillPart_TargetAttack(SkillGroupBase _belongGroup, SkillPartConditionBase condition) : base(_belongGroup, condition)
    { }
    public SkillPart_TargetAttack(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Unit tarU, float delayTime, SkillDamageTarget target = SkillDamageTarget.Enemy) : base(_belongGroup, condition)
    {
        damageTarget = target;
        targetUnit = tarU;
        delayAttackTime = delayTime;
        // Buff data is resolved once at construction, only for the Enemy, All and SameSide target
        // modes.
        if (damageTarget == SkillDamageTarget.Enemy || damageTarget == SkillDamageTarget.All || damageTarget == SkillDamageTarget.SameSide)
        {
            if (tv.skillConfigData.SkillBuff.Length > 0)
                buffs.AddRange(BaseSingleton<BuffManager>.Ins.GetBuffDatas(tv.BelongUnit, tv.TarUnit, tv.skillConfigData.SkillBuff));
        }
    }

    public override void Start()
    {
        // A non-positive delay attacks and ends immediately in Start.
        if (delayAttackTime <= 0)
        {
            Attack();
            End();
        }
    }

    public override void Action()
    {
        if (delayAttackTime > 0)
        {
            delayAttackTime -= tv.BelongUnit.UnitDeltaTime;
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

    private void Attack()
    {
        // The hit is dropped when the target has moved beyond the configured skill range by the
        // time the delay expires.
        if (CommonFunction.GetDisBetweenTwoUnit(targetUnit, tv.BelongUnit, false) > tv.skillConfigData.SkillRange)
        {
            return;
        }
        int value = GameControl.Instance.CalAttackValue(tv.BelongUnit, tv.skillConfigData);
        bool isCircuit = targetUnit.OnDamage(GetValue(value), tv.BelongUnit);
        // OnDamage's return value suppresses the camera shake when it is true.
        if (needHitShake && !isCircuit)
            GameCamera.Instance.ShakeCamera(0.3f, 0.3f);

        // Buffs are skipped if the hit killed the target.
        if (buffs.Count > 0 && targetUnit != null && !targetUnit.Dead)
        {
            targetUnit.buffSystem.Add(BaseSingleton<BuffManager>.Ins.GetBuffEntitys(targetUnit, buffs, null, tv.CurLv));
        }
        ShowHit();
    }

    private void ShowHit()
    {
        if (tv.skillConfigData.SkillHitEffectObjName.Length > 0)
        {
            GameObject hit = GamePool.Ins.GetGO(tv.skillConfigData.SkillHitEffectObjName, true, GamePool.PoolType.Prefab);
            hit.transform.localScale = Vector3.one;
            hit.transform.position = targetUnit.transform.position;
            // The hit effect goes back to the pool after 1500 ms.
            TimerSystem.Inst.AddTimer(1500, new Callback(() =>
            {
                GamePool.Ins.RecycleGO(hit.name, hit.transform);
            }), false);
        }
    }

}
