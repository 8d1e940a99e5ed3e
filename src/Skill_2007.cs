using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Lobbed projectile like 2003, but the landing hit only affects the locked target.
/// </summary>
public class Skill_2007 : SkillEntityBase
{
    public const int ID = 2007;

    public Skill_2007(int id) : base(id)
    {

    }
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();


        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);
        //释放技能方式
        float delay = 0.6f;
     
        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        // Cast effect at the shot point, half size, at 0.6 s.
        skillParts.Add(new SkillPart_CreateFx(part, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one * 0.5f,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 1f,
            delayTime = delay,
            needAddToPlayer = false,
            deadBreak = true
        });

        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 1f));
        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), true, delay));
        // The arc lands where the next group inherits its position.
        skillParts.Add(new SkillPart_FlyFollow(part, new SkillPartConditionBase(), FlyMode.JumpFly, ConfigData.FlySpeed));

        
        part.SetParts(skillParts);


        // Runs after landing with no delay: the effect and a 0.15 s zone.
        SkillGroupBase damagePart = new SkillGroupBase();
        damagePart.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> damageSkillParts = new List<SkillPartBase>();

        damageSkillParts.Add(new SkillPart_CreateFxInheritPos(damagePart, new SkillPartConditionBase(), false)
        {
            goScale = Vector3.one * 1f,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1f,
            delayTime = 0f,

        });
        // With isLockedTarget, only the locked unit is hit, even though hitTimes allows many.
        damageSkillParts.Add(new SkillPart_AddCollider(damagePart, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 999,
            liveTime = 0.15f,
            delayTime = 0f,
            isLockedTarget = true


        });


        damagePart.SetParts(damageSkillParts);
        // The landing stage is reached only through this link.
        part.SetNext(damagePart);

        skillGroups.Add(part);
        SetGroups(skillGroups);
    }


}
