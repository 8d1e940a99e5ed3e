using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 乾坤一掷
/// </summary>
public class Skill_Master_10004: MasterSkillEntityBase
{
    public new const int ID =10004;
    public Skill_Master_10004(int id)
    : base(id)
    {
    }

    /// <summary>
    /// Same layout as the 10001 skill: a projectile arcs from a fixed launch point and the damage
    /// lands after the flight time.
    /// </summary>
    public override void InitSkill(Vector3 targetPos,int lv)
    {
        base.InitSkill(targetPos,lv);
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();

        Vector3 createPos = new Vector3(30f, -1.75f, 0f);
        // At 20 units per second, a target 30 units from the launch point gives a flight time of
        // 1.5 seconds.
        float flyTime = Vector3.Distance(createPos, targetPos) / 20f;

        SkillGroupBase fxGroupEx = new SkillGroupBase();
        fxGroupEx.SetLv(lv);
        fxGroupEx.Init(null,null,this.ConfigData);
        List<SkillPartBase> skillPart1 = new List<SkillPartBase>();
        skillPart1.Add(new SkillPart_CreateFx(fxGroupEx,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 1.7f * Vector3.one,
            fxOffsetPos = new Vector3(0f, 0f, 0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1.5f,
            delayTime = flyTime,
            needAddToPlayer = false,
            tarPos = targetPos
        });
        // The collider has no delay of its own; its timing rests on the effect in the same group.
        skillPart1.Add(new SkillPart_AddCollider(fxGroupEx, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = ConfigData.Damage,
            hitTimes = 999,
            liveTime = 0.15f,
            delayTime = 0.0f
        });
        fxGroupEx.SetParts(skillPart1);

        SkillGroupBase fxGroup = new SkillGroupBase();
        fxGroup.SetLv(lv);
        fxGroup.Init(null,null,ConfigData);
        List<SkillPartBase> skillPart2 = new List<SkillPartBase>();
        skillPart2.Add(new SkillPart_CreateFx(fxGroup,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 1f * Vector3.one,
            fxOffsetPos = new Vector3(0f, 0f, 0f),
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 3f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = createPos
        });
        skillPart2.Add(new SkillPart_FlyFollow(fxGroup,new SkillPartConditionBase(),FlyMode.JumpFly,ConfigData.FlySpeed)
        {
            jumpPower = 15f,
            jumpTime = flyTime,
            tarPos = targetPos + new Vector3(0f, 0.5f, 0f),
            useGroupTarget = false
        }
        );
        fxGroup.SetParts(skillPart2);

        curSkillGrp.Add(fxGroupEx);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }

}
