using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 火山爆发
/// </summary>
public class Skill_Master_10005: MasterSkillEntityBase
{
    public new const int ID =10005;
    public Skill_Master_10005(int id)
    : base(id)
    {
    }

    /// <summary>
    /// A single explosion at the target at three times scale, with a one-time damage area that
    /// opens 0.1 seconds after the effect.
    /// </summary>
    public override void InitSkill(Vector3 targetPos,int lv)
    {
        base.InitSkill(targetPos,lv);
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();

        #region 创建爆炸
        //创建爆炸
        SkillGroupBase fxGroup = new SkillGroupBase();
        fxGroup.SetLv(lv);
        fxGroup.Init(null,null,ConfigData);
        List<SkillPartBase> skillPart = new List<SkillPartBase>();
        skillPart.Add(new SkillPart_CreateFx(fxGroup,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 3f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0f,0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 2f,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = targetPos
        });
        skillPart.Add(new SkillPart_AddCollider(fxGroup, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = ConfigData.Damage,
            hitTimes = 999,
            liveTime = 0.15f,
            delayTime = 0.1f
        });
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);
        #endregion

        
        
        SetGroups(curSkillGrp);
    }
    
    
}
