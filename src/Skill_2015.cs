using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;


/// <summary>
/// 技能2015
/// </summary>
public class Skill_2015 : SkillEntityBase
{
    private PushBehaviour pushBehaviour;
    public const int ID = 2015;
    private Unit unit=null;

    public Skill_2015(int id) : base(id)
    {
    }

    //Setting
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);
        // The caster is stored so the end and break handlers can turn its AI back on.
        this.unit = unit;
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        //PartGroup1
        SkillGroupBase skillGroupBase = new SkillGroupBase();
        // This group alone is initialised with true, unlike the other skills.
        skillGroupBase.Init(unit, tarunit, ConfigData, true);

       var delayTime = 0.1f;

        var skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_CreateFx(skillGroupBase, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one * 1f, fxOffsetPos = Vector3.zero, fxName = ConfigData.SkillCastObjName,
            LiveTime = 6f, delayTime = delayTime
        });

        skillParts.Add(new SkillPart_FlyFollow(skillGroupBase, new SkillPartConditionBase(),
            FlyMode.FollowTargetCallBack,
            ConfigData.FlySpeed));
        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroupBase, new SkillPartConditionBase(), 1f));
        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), true, delayTime));
        // Camera shake whose trigger is parameterised by {1, null}.
        skillParts.Add(new SkillPart_ShakeCamera(skillGroupBase, new SkillPartConditionBase(new object[]{1, null}),
            0.5f, 0.3f));
        //UserBehaviour

        skillGroupBase.SetParts(skillParts);

        //PartGroup1
        SkillGroupBase skillGroupBaseEnd = new SkillGroupBase();
        skillGroupBaseEnd.Init(unit, tarunit, ConfigData, false);

        var skillPartsEnd = new List<SkillPartBase>();
        skillPartsEnd.Add(new SkillPart_CreateFxInheritPos(skillGroupBaseEnd, new SkillPartConditionBase(), false)
        {
            goScale = Vector3.one * 1.5f, fxOffsetPos = new Vector3(0, 0f, 0), fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1.5f
        });

        skillPartsEnd.Add(new SkillPart_AddCollider(skillGroupBaseEnd, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData), hitTimes = 999,
            liveTime = 0.15f, delayTime = 0.1f,
        });

        skillGroupBaseEnd.SetParts(skillPartsEnd);

        skillGroupBase.SetNext(skillGroupBaseEnd);
        //UserBehaviour

        skillGroups.Add(skillGroupBase);

        SetGroups(skillGroups);

        // Starts a push of strength 5.5 and is driven every frame by Update below.
        pushBehaviour = new PushBehaviour();
        pushBehaviour.Init(this.unit,5.5f);
        pushBehaviour.StartPush(0.25f, 0.1f);
    }

    public override void Update()
    {
        base.Update();

        if (pushBehaviour != null)
        {
            pushBehaviour.PushLogic();
        }
    }


    public override void EneityEnd()
    {
        base.EneityEnd();
        // The AI is re-enabled on both normal end and break, so the caster never stays without AI
        // after the charge.
        if (unit != null && unit.AISystem != null)
        {
            unit.AISystem.EnableAI();
        }
    }


    public override void EneityBreak()
    {
        base.EneityBreak();
        if (unit != null && unit.AISystem != null)
        {
            unit.AISystem.EnableAI();
        }
    }
}
