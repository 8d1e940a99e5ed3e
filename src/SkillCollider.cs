using System;using System.Collections;using System.Collections.Generic;using UnityEngine;

/// <summary>
/// Trigger collider that applies a flat damage value on enter and on each stay tick, with optional
/// hit effects.
/// </summary>
public class SkillCollider : SkillColliderBase
{
    bool hitPosAtUnit;
    public bool SkillRangeFx = false;
    public float SkillRangeFxRadius = 0;
    /// <summary>
    /// Pooled instances are reused, so every field including the buff list and the tick counter is
    /// reset here.
    /// </summary>
    public void Init(SkillGroupBase fromGroup, SkillDamageType _type, SkillDamageTarget skillDamageTarget, int _hitMax, int _damage, float _ittTime = 0, bool isLocked = false, string hit = "", bool _hitPosAtUnit = false, bool skillRangeFx = false, float skillRangeFxRadius = 0)
    {

        buffs.Clear();
        timeCounter = 0;
        BelongGroup = fromGroup;
        damageType = _type;
        damageTarget = skillDamageTarget;
        damage = _damage;
        hitTimes = _hitMax;
        ittTime = _ittTime;
        isLockTarget = isLocked;
        hitEffResName = hit;
        hitPosAtUnit = _hitPosAtUnit;
        SkillRangeFx = skillRangeFx;
        SkillRangeFxRadius = skillRangeFxRadius;
    }

    public override void SkillEnter(Unit u)
    {
        u.OnDamage(damage,BelongGroup.BelongUnit );
        ShowHit(u);
    }
    public override void SkillStay(Unit u)
    {
        
        u.OnDamage(damage, BelongGroup.BelongUnit);
        ShowHit(u);
    }
    public override void SkillExit(Unit u)
    {

    }
    void ShowHit(Unit u)
    {
        // The range effect below is nested inside this check, so it plays only when a hit effect
        // name is set.
        if (hitEffResName.Length > 0)
        {
            GameObject hit = GamePool.Ins.GetGO(hitEffResName, true, GamePool.PoolType.Prefab);
            hit.transform.localScale = Vector3.one;
            if (hitPosAtUnit)
            {
                hit.transform.position = u.transform.position;
            }
            else
            {
                hit.transform.position = transform.position;
            }
            TimerSystem.Inst.AddTimer(1500, new Callback(() =>
            {
                GamePool.Ins.RecycleGO(hit.name, hit.transform);
            }), false);

            if (SkillRangeFx)
            {
                u.PlaySkillHitRangeFx(SkillRangeFxRadius);
            }
        }
    }
}
