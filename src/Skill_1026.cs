using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// A homing projectile, released at 0.55 s, that hits once.
/// </summary>
public class Skill_1026 : SkillEntityBase
{
    public Skill_1026(int id) : base(id)
    {

    }
    public const int ID = 1026;
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();


        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);
        //释放技能方式
      
        float delay = 0.55f;
        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        // The 6 s lifetime caps how long a chasing projectile can exist if it never reaches its
        // target.
        skillParts.Add(new SkillPart_CreateFx(part, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one * 1f,
            fxOffsetPos = Vector3.zero,
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 6f,
            delayTime = delay,
            deadBreak = true

        });
        // FollowTarget keeps steering toward the target, unlike the straight line used by 1023.
        skillParts.Add(new SkillPart_FlyFollow(part, new SkillPartConditionBase(), FlyMode.FollowTarget, ConfigData.FlySpeed));
        skillParts.Add(new SkillPart_AddCollider(part, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 1,
            hitEffectRes = ConfigData.SkillHitEffectObjName


        });
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));
        // The attack ends at 0.9 s, well before the projectile can land; the hit is handled by the
        // projectile's own collider.
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 0.9f));


        // Aiming stops at release; homing takes over after that.
        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), true, delay));

        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
    }


}
