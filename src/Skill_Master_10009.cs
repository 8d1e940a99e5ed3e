using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 黑暗咒印
/// </summary>
public class Skill_Master_10009 : MasterSkillEntityBase
{
    public new const int ID =10009;

    public Skill_Master_10009(int id)
        : base(id)
    {
    }

    /// <summary>
    /// Three strikes 0.5 seconds apart, each choosing a target in range, showing an effect on it,
    /// dealing magic damage and shaking the camera.
    /// </summary>
    public override void InitSkill(Vector3 targetPos,int lv)
    {
        base.InitSkill(targetPos,lv);
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();
        float gap = 0.5f;

        for (int i = 0; i < 3; i++)
        {
            SkillGroupBase skillGroup = new SkillGroupBase();
            skillGroup.SetLv(lv);
            skillGroup.Init(null,null,this.ConfigData);
            List<SkillPartBase> skillPart = new List<SkillPartBase>();
        
            // CanRepeat false keeps later strikes from choosing a unit an earlier strike already
            // hit.
            skillPart.Add(new SkillPart_ChooseTarget(skillGroup,new SkillPartCondition_Time(i*gap))
            {
                _range = ConfigData.SkillRange,
                _centerPoint = targetPos,
                CanRepeat = false
            });
            skillPart.Add(new SkillPart_CreateFxTargetPos(skillGroup,new SkillPartCondition_Time(i*gap))
            {
                goScale = 3f * Vector3.one,
                fxOffsetPos = new Vector3(0f, 0f, 0f),
                fxName = ConfigData.SkillAttackObjName,
                LiveTime = 1f,
                delayTime = 0f,
                needAddToPlayer = false
            });
            skillPart.Add(new SkillPart_MagicAttack(skillGroup, new SkillPartCondition_Time(i*gap),0.1f));
            skillPart.Add(new SkillPart_ShakeCamera(skillGroup, new SkillPartCondition_Time(i*gap), 0.8f, 0.4f, 0.1f));

            skillGroup.SetParts(skillPart);
            curSkillGrp.Add(skillGroup);
        }
        SetGroups(curSkillGrp);
    }

}
