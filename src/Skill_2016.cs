using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;


/// <summary>
/// 技能2016
/// </summary>
public class Skill_2016 : SkillEntityBase
{
    public const int ID = 2016;

    public Skill_2016(int id) : base(id)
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
        // Damage to the main target 0.5s in.
        skillParts.Add(new SkillPart_TargetAttack(skillGroupBase, new SkillPartConditionBase(), tarunit, 0.5f,
            SkillDamageTarget.Enemy));
        // Three short lightning bolts, one from each of the caster's shot points, each destroyed
        // 0.4s after it finishes.
        skillParts.Add(new SkillPart_ThunderEffect(skillGroupBase, new SkillPartConditionBase(), tarunit,
            skillGroupBase.BelongUnit.shotPoint, skillGroupBase.skillConfigData.SkillAttackObjName,
            0.2f,0.4f)
        {
            addToMainGo = false,delayDestroyTime = 0.4f
        });
        skillParts.Add(new SkillPart_ThunderEffect(skillGroupBase, new SkillPartConditionBase(), tarunit,
            skillGroupBase.BelongUnit.shotPoint2, skillGroupBase.skillConfigData.SkillAttackObjName,
            0.2f,0.4f)
        {
            addToMainGo = false,delayDestroyTime = 0.4f,
        });
        skillParts.Add(new SkillPart_ThunderEffect(skillGroupBase, new SkillPartConditionBase(), tarunit,
            skillGroupBase.BelongUnit.shotPoint3, skillGroupBase.skillConfigData.SkillAttackObjName,
            0.2f,0.4f)
        {
            addToMainGo = false,delayDestroyTime = 0.4f
        });

        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), ConfigData.AttackAniName));
        //关闭攻击
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroupBase, new SkillPartConditionBase(), 0.6f, true));
        //一直面对攻击目标
        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), false, 999f));
        //UserBehaviour

        skillGroupBase.SetParts(skillParts);

        // Builds a chain: each jump links to the previous one, so the strikes happen in sequence.
        var curGroup = skillGroupBase;
        var maxCount = 2;
        for (int i = 0; i < maxCount; i++)
        {
            //PartGroup1
            SkillGroupBase skillGroupBase1 = new SkillGroupBase();
            // The target is null here; each jump picks its own target through WaitTargetAttack.
            skillGroupBase1.Init(unit, null, ConfigData, false);

            var skillParts1 = new List<SkillPartBase>();
            // Each jump damages the next enemy after 0.1s, and a link effect is drawn between the
            // two units.
            skillParts1.Add(new SkillPart_WaitTargetAttack(skillGroupBase1, new SkillPartConditionBase(),
                0.1f, SkillDamageTarget.Enemy));
            skillParts1.Add(new SkillPart_LinkEffectBetweenTwoUnit(skillGroupBase1, new SkillPartConditionBase(),
                skillGroupBase1.skillConfigData.SkillAttackObjName,
                0.12f, 0));
      
            skillGroupBase1.SetParts(skillParts1);

            curGroup.SetNext(skillGroupBase1);
            curGroup = skillGroupBase1;
        }
       



        skillGroups.Add(skillGroupBase);
        //UserBehaviour
        SetGroups(skillGroups);
    }
}
