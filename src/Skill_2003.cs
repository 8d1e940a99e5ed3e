using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Lobbed projectile in two stages: this group flies, and damagePart runs where it lands.
/// </summary>
public class Skill_2003 : SkillEntityBase
{
    public const int ID = 2003;

    public Skill_2003(int id) : base(id)
    {

    }
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();


        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);
        //释放技能方式
       
        float delay = 0.55f;
        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        // The cast effect plays at release, 0.55 s, and is dropped if the caster dies first.
        skillParts.Add(new SkillPart_CreateFx(part, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one * 1f,
            fxOffsetPos = new Vector3(0,0,0),
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 1f,
            delayTime = delay,
            needAddToPlayer = false,
            deadBreak = true
        });
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 1.2f));
        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), true, delay));
        // JumpFly produces an arc; the next group starts from its landing point.
        skillParts.Add(new SkillPart_FlyFollow(part, new SkillPartConditionBase(), FlyMode.JumpFly, ConfigData.FlySpeed));


        
        part.SetParts(skillParts);

        // Second stage; it only runs after part ends, through SetNext.
        SkillGroupBase damagePart = new SkillGroupBase();
        damagePart.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> damageSkillParts = new List<SkillPartBase>();
        // Inherits the landing position of the previous group instead of the target's position.
        damageSkillParts.Add(new SkillPart_CreateFxInheritPos(damagePart, new SkillPartConditionBase(),false)
        {
            goScale = Vector3.one * 1f,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1f,
        });
        // After a 0.1 s delay, opens a 0.15 s zone that hits each enemy inside once.
        damageSkillParts.Add(new SkillPart_AddCollider(damagePart, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 999,
            liveTime = 0.15f,
            delayTime = 0.1f
        });
        damagePart.SetParts(damageSkillParts);


        // Only part is added to the groups; damagePart is reached solely through this link.
        part.SetNext(damagePart);

        skillGroups.Add(part);
        SetGroups(skillGroups);
    }

}
