using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;



/// <summary>
/// Area strike on the caster's own position: the effect appears at 1.4 s and a short zone hits
/// everyone in it once.
/// </summary>
public class Skill_2001 : SkillEntityBase
{
    public const int ID = 2001;
    public Skill_2001(int id) : base(id)
    {

    }

    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);

        //技能执行内容
        List<SkillPartBase> skillParts = new List<SkillPartBase>();


        skillParts.Add(new SkillPart_CreateFx(part, new SkillPartConditionBase(),false)
        {
            UseShotPoint = false,
            goScale = Vector3.one * 1.4f,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1.6f,
            delayTime = 1.4f,
            needAddToPlayer = false,
        });
        // hitTimes of 999 lets one pulse strike every enemy inside, while Once keeps it to one hit
        // per enemy.
        skillParts.Add(new SkillPart_AddCollider(part, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 999,
            liveTime = 0.1f
        });


        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));

        // At 1.8 s this leaves room for the effect delay plus the 0.1 s zone.
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 1.8f));

        skillParts.Add(new SkillPart_AimUnit(part, new SkillPartConditionBase(), false, 999f));
        // A zero offset keeps the caster in place during the cast.
        skillParts.Add(new SkillPart_KingMove(part, new SkillPartConditionBase(), Vector3.zero, true));
        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
    }


}
