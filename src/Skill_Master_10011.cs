using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 英雄战歌
/// </summary>
public class Skill_Master_10011 : MasterSkillEntityBase
{
    public new const int ID =10011;

    public Skill_Master_10011(int id)
        : base(id)
    {
    }

    /// <summary>
    /// A projectile arcs to the target; when its group ends, a chained child group shows the impact
    /// and summons units.
    /// </summary>
    public override void InitSkill(Vector3 targetPos,int lv)
    {
        base.InitSkill(targetPos,lv);
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();
        Vector3 createPos = new Vector3(30f, -1.75f, 0f);
        // At 20 units per second, a target 40 units away gives a 2 second flight.
        float flyTime = Vector3.Distance(createPos, targetPos) / 20f;

        SkillGroupBase fxGroup = new SkillGroupBase();
        fxGroup.SetLv(lv);
        fxGroup.Init(null,null,this.ConfigData);
        List<SkillPartBase> skillPart = new List<SkillPartBase>();
        skillPart.Add(new SkillPart_CreateFx(fxGroup,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 2f * Vector3.one,
            fxOffsetPos = new Vector3(0f, 0f, 0f),
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 3f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = createPos
        });
        skillPart.Add(new SkillPart_FlyFollow(fxGroup,new SkillPartConditionBase(),FlyMode.JumpFly,ConfigData.FlySpeed)
        {
            jumpPower = 15f,
            jumpTime = flyTime,
            tarPos = targetPos + new Vector3(0f, 0.5f, 0f),
            useGroupTarget = false,
            tweenerEase = Ease.Linear
        }
        );
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);


        // The child runs after the flight group through SetNext and is not added to the group list
        // itself.
        SkillGroupBase childSkill = GetChild(targetPos);
        fxGroup.SetNext(childSkill);
        
        SetGroups(curSkillGrp);
    }

    private SkillGroupBase GetChild(Vector3 targetPos)
    {
        SkillGroupBase childSkill = new SkillGroupBase();
        // Uses CurLv because the level passed to InitSkill is not handed to this method.
        childSkill.SetLv(CurLv);
        childSkill.Init(null,null,this.ConfigData);
        List<SkillPartBase> childPart = new List<SkillPartBase>();
        childPart.Add(new SkillPart_CreateFx(childSkill,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 1.7f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0f,0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1.5f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = targetPos
        });
        childPart.Add(new SkillPart_CallMonsterByNum(childSkill,new SkillPartConditionBase(),13,0.8f,3,1.47f));

        childSkill.SetParts(childPart);
        return childSkill;
    }
}
