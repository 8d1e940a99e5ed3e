using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;

/// <summary>
/// 技能2011
/// </summary>
public class Skill_2011 : SkillEntityBase
{
    public const int ID = 2011;

    public Skill_2011(int id) : base(id)
    {
    }

    //Setting
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        //PartGroup1
        SkillGroupBase skillGroupBase = new SkillGroupBase();
        skillGroupBase.Init(unit, tarunit, ConfigData, false);

        var skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_CreateFx(skillGroupBase, new SkillPartConditionBase(), false)
        {
            UseShotPoint = false,
            goScale = Vector3.one * 1f, fxOffsetPos = new Vector3(0, 0f, 0), fxName = ConfigData.SkillAttackObjName,
            LiveTime = 3f, delayTime = 0.5f,
            needAddToPlayer = true
        });

        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), false, 999f));

        skillParts.Add(new SkillPart_CreateFxOutOfPart(skillGroupBase,
            new SkillPartCondition_Time(0.3f, unit, false))
        {
            UseShotPoint = false,
            goScale = Vector3.one, fxOffsetPos = new Vector3(0, 0f, 0), fxName = "20015_1",
            LiveTime = 1f,
            needAddToPlayer = true,
            UseTarPos = true,
            targetPos = unit.transform.position,
        });
        // Moves the caster with its unit collider disabled, so it passes through other units.
        skillParts.Add(new SkillPart_NormalMove(skillGroupBase, new SkillPartConditionBase(), 0.5f, false));
        skillParts.Add(new SkillPart_UnitColliderDisable(skillGroupBase, new SkillPartConditionBase(), 999f));
        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), "Attack10_1", false));
        // After 0.5s, switches to the second half of the attack animation.
        skillParts.Add(new SkillPart_PlayAni(skillGroupBase,
            new SkillPartCondition_Time(0.5f, unit, false), "Attack10_2", false));
        //UserBehaviour

        skillGroupBase.SetParts(skillParts);

        //PartGroup1
        SkillGroupBase skillGroupBaseEnd = new SkillGroupBase();
        skillGroupBaseEnd.Init(unit, tarunit, ConfigData, false);

        var skillPartsEnd = new List<SkillPartBase>();
        // Damage is dealt straight to the locked target with hit shake, once the movement group
        // ends.
        skillPartsEnd.Add(new SkillPart_TargetAttack(skillGroupBaseEnd, new SkillPartConditionBase(), tarunit, 0,
            SkillDamageTarget.Enemy) {needHitShake = true});
        skillPartsEnd.Add(new SkillPart_PlayAniInTheEnd(skillGroupBaseEnd, new SkillPartConditionBase(),
            "idle", true));
        // Ends the attack 0.1s after the strike, once the idle animation is queued.
        skillPartsEnd.Add(new SkillPart_EndAttackWithTime(skillGroupBaseEnd, new SkillPartConditionBase(), 0.1f, true));


        skillGroupBaseEnd.SetParts(skillPartsEnd);
        skillGroupBase.SetNext(skillGroupBaseEnd);

        skillGroups.Add(skillGroupBase);
        SetGroups(skillGroups);

        // A one-shot sound, so no stop handling is needed.
        GameControl.Instance.PlaySoundBattleByName(ID.ToString(), false);
    }
}
