using System.Collections.Generic;
using UnityEngine;

// 盖亚女
public class Skill_Master_10001 : MasterSkillEntityBase
{
    public new const int ID =10001;
    public Skill_Master_10001(int id)
    : base(id)
    {
    }

    /// <summary>
    /// Builds the attack as two groups: a projectile that arcs from a fixed launch point to the
    /// target, and an impact effect with a damage collider that waits for the same flight time
    /// before it appears.
    /// </summary>
    public override void InitSkill(Vector3 targetPos,int lv)
    {
        base.InitSkill(targetPos,lv);
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();

        Vector3 createPos = new Vector3(30f, -1.75f, 0f);
        // Flight time is distance over 20 units per second, so a target 40 units from the launch
        // point lands after 2 seconds.
        float flyTime = Vector3.Distance(createPos, targetPos) / 20f;

        SkillGroupBase fxGroupEx = new SkillGroupBase();
        fxGroupEx.SetLv(lv);
        fxGroupEx.Init(null,null,this.ConfigData);
        List<SkillPartBase> skillPart1 = new List<SkillPartBase>();
        // The impact effect is delayed by flyTime so it appears just as the projectile arrives.
        skillPart1.Add(new SkillPart_CreateFx(fxGroupEx,new SkillPartConditionBase(),true) {
            UseShotPoint = false,
            goScale = 1.7f * Vector3.one,
            fxOffsetPos = new Vector3(0f, 0f, 0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1.5f,
            delayTime = flyTime,
            needAddToPlayer = false,
            tarPos = targetPos
        });
        // hitTimes of 999 acts as no practical cap, so every unit inside the impact area takes one
        // hit during the 0.15 second window.
        skillPart1.Add(new SkillPart_AddCollider(fxGroupEx, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = ConfigData.Damage,
            hitTimes = 999,
            liveTime = 0.15f,
            delayTime = 0f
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
