using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;

/// <summary>
/// 技能2013
/// </summary>
public class Skill_2013 : SkillEntityBase
{
    public const int ID = 2013;

    public Skill_2013(int id) : base(id)
    {
    }

    private AudioSource source;
    //Setting
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        //PartGroup1
        SkillGroupBase skillGroupBase = new SkillGroupBase();
        skillGroupBase.Init(unit, tarunit, ConfigData, false);


        var skillParts = new List<SkillPartBase>();
        // Keeps damaging the target every 0.4s for the duration of the channel.
        skillParts.Add(new SkillPart_ContinueTargetAttack(skillGroupBase, new SkillPartConditionBase(), tarunit, 0.4f,
            SkillDamageTarget.Enemy));
        skillParts.Add(new SkillPart_ThunderEffect(skillGroupBase, new SkillPartConditionBase(), tarunit,
            skillGroupBase.BelongUnit.shotPoint, ConfigData.SkillAttackObjName,
            999f, 0f)
        {
            headEffectName = "20019_1",
            hitPointEffectName = "20019_2",
        });

        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), ConfigData.AttackAniName));
        //关闭攻击
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroupBase, new SkillPartConditionBase(), 999f));
        //一直面对攻击目标
        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), true, 999f));
        skillParts.Add( new SkillPart_PlayAniInTheEnd(skillGroupBase, new SkillPartConditionBase(),
            "idle", true));

        //UserBehaviour

        skillGroupBase.SetParts(skillParts);

        skillGroups.Add(skillGroupBase);

        SetGroups(skillGroups);
        // The looping sound must be stopped in both the break and end handlers.
        source = GameControl.Instance.PlaySoundBattleByName(ID.ToString(), true);
    }
    
    public override void EneityBreak()
    {
        base.EneityBreak();
        GameControl.Instance.StopSound(source);
    }

    public override void EneityEnd()
    {
        base.EneityEnd();
        GameControl.Instance.StopSound(source);
    }
}
