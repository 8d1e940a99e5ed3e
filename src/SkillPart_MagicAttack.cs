using UnityEngine;
using System.Collections.Generic;
using System;
/// <summary>
/// Single-target magic damage, optionally after a delay, with the skill's buffs added afterward.
/// </summary>
public class SkillPart_MagicAttack : SkillPartBase
{
    public float delayAttackTime;
    public SkillDamageTarget damageTarget;
    List<BuffData> buffs=new List<BuffData>();
    public SkillPart_MagicAttack(SkillGroupBase _belongGroup, SkillPartConditionBase condition) : base(_belongGroup, condition)
    {

    }

    public SkillPart_MagicAttack(SkillGroupBase _belongGroup, SkillPartConditionBase condition, float delayTime, SkillDamageTarget target = SkillDamageTarget.Enemy) : base(_belongGroup, condition)
    {
        damageTarget = target;
        delayAttackTime = delayTime;
        // Buff data is built once in the constructor from the caster and target known at that
        // time.
        if (damageTarget == SkillDamageTarget.Enemy || damageTarget == SkillDamageTarget.All || damageTarget == SkillDamageTarget.SameSide)
        {
            if(tv.skillConfigData.SkillBuff.Length>0)
                buffs.AddRange(BuffManager.Ins.GetBuffDatas(tv.BelongUnit,tv.TarUnit,tv.skillConfigData.SkillBuff));
        }
    }

    public override void Start()
    {
        // With no delay the attack lands in Start; otherwise Action counts it down.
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
            delayAttackTime -= Time.deltaTime;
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
    //攻击
    private void Attack()
    {
        // With no target nothing is dealt.
        if (tv.TarUnit == null)//无攻击目标，直接退出
        {
            End();
            return;
        }

        int tmpValue = GameControl.Instance.CalAttackValue(tv.BelongUnit,tv.skillConfigData);
        tv.TarUnit.OnDamage(GetValue(tmpValue), tv.BelongUnit);

        // The target is checked again because the damage may have killed it.
        if (buffs.Count > 0 && tv.TarUnit != null && !tv.TarUnit.Dead)//附加Buff(确保目标有效)
        {
            
             tv.TarUnit.buffSystem.Add(BuffManager.Ins.GetBuffEntitys(tv.TarUnit,buffs,null,tv.CurLv));
        }
        ShowHit();
    }

    //命中动作
    private void ShowHit()
    {
        // An empty hit effect name shows nothing; otherwise the effect is recycled after 1.5 s.
        if(tv.skillConfigData.SkillHitEffectObjName.Length>0)
        {
            GameObject go= GamePool.Ins.GetGO(tv.skillConfigData.SkillHitEffectObjName);
            go.transform.localScale = Vector3.one;;
            go.transform.position = tv.TarUnit.transform.position;
            TimerSystem.Inst.AddTimer(1500, () => {
                GamePool.Ins.RecycleGO(go.name, go.transform);
            });
        }
    }

}
