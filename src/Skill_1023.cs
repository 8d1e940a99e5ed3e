using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Fires a projectile in a straight line from the shot point that deals one hit.
/// </summary>
public class Skill_1023 : SkillEntityBase
{
    public Skill_1023(int id) : base(id)
    {

    }
    public const int ID = 1023;
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);

        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();


        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);
        //释放技能方式
        float delay = 0.6f;
        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        // Spawned at the 0.6 s release point; deadBreak removes it if the caster dies before it
        // lands.
        skillParts.Add(new SkillPart_CreateFx(part, new SkillPartConditionBase(),false)
        {
            UseShotPoint = true,
            goScale = Vector3.one * 0.75f,
            fxOffsetPos = Vector3.zero,
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 6f,
            delayTime = delay,
            deadBreak = true

        }) ;
        // Line mode flies toward the aim direction and does not home in, so it can miss a moving
        // target.
        skillParts.Add(new SkillPart_FlyFollow(part, new SkillPartConditionBase(), FlyMode.Line, ConfigData.FlySpeed));
        skillParts.Add(new SkillPart_AddCollider(part, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitEffectRes = ConfigData.SkillHitEffectObjName,
            hitTimes = 1
                                
        });
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 1.2f));


        // Aims only until the 0.6 s release, locking the shot's direction at that moment.
        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), true, delay));

        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
    }


}
