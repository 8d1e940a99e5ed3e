using UnityEngine;
using DG.Tweening;
using Newtonsoft.Json;
using Random = UnityEngine.Random;
/// <summary>
/// Unit-side skill list: picks which ready active skill to cast at the current target distance and
/// fires passive skills on a trigger type.
/// </summary>
public class SkillComponent_Unit : SkillComponent_Base
{
    public float MinAttackDis { get; protected set; }
    public SkillComponent_Unit(Unit u) : base(u)
    {
       
    }
    public override void Init(int[] skillIDs)
    {
        base.Init(skillIDs);
        RefreshMinAttackDis();
    }
    /// <summary>
    /// Returns the longest range among ready active skills, but never less than the shortest active
    /// range, so a unit with nothing ready still closes to its nearest range. With no active skills
    /// it returns 99999.
    /// </summary>
    public float GetMaxCanAttackNow()
    {
        float maxDis = 0;
        float minDis = 99999;
        for (int i = 0; i < allSkillData.Count; i++)
        {
            if (!allSkillData[i].SkillConfig.IsPassive)
            {
                float dis = GameControl.Instance.GetAttackDistance(belongUnit, allSkillData[i].SkillConfig);
                if (IsSkillReady(allSkillData[i].SkillConfig.ID) && dis >maxDis)
                {
                    maxDis = dis;
                }

                // The minimum counts every active skill, ready or not.
                if (dis < minDis)
                {
                    minDis = dis;
                }
            }
            
        }
        return minDis > maxDis ? minDis : maxDis;
    }
    /// <summary>
    /// True when some ready active skill covers the distance: strictly inside its max range and at
    /// or beyond its AttackDistanceMin.
    /// </summary>
    public bool HasSkillCanUseInThisDis(float dis)
    {
        for (int i = 0; i < allSkillData.Count; i++)
        {
            if (!allSkillData[i].SkillConfig.IsPassive)
            {
                if (IsSkillReady(allSkillData[i].SkillConfig.ID) && GameControl.Instance.GetAttackDistance(belongUnit, allSkillData[i].SkillConfig) > dis &&
                    allSkillData[i].SkillConfig.AttackDistanceMin <= dis)
                {
                    return true;
                }
            }
           
        }
        return false;
    }
    /// <summary>
    /// Highest Priority wins among ready active skills whose range band holds DisForCurrentTarget.
    /// Returns 0 when none fits, and skills with Priority 0 or below are never picked. On equal
    /// priority the earlier skill in the list stays.
    /// </summary>
    public int ChooseSkill()
    {
        int skillID=0;
        int priorityNow = 0;
        for (int i = 0; i < allSkillData.Count; i++)
        {
            if (!allSkillData[i].SkillConfig.IsPassive)
            {
                if (IsSkillReady(allSkillData[i].SkillConfig.ID) &&
                    GameControl.Instance.GetAttackDistance(belongUnit, allSkillData[i].SkillConfig) > belongUnit.DisForCurrentTarget&&
                allSkillData[i].SkillConfig.AttackDistanceMin <= belongUnit.DisForCurrentTarget &&allSkillData[i].SkillConfig.Priority>priorityNow)
                {
                    skillID = allSkillData[i].SkillConfig.ID;
                    priorityNow = allSkillData[i].SkillConfig.Priority;
                }
            }
        }
        return skillID;
    }
    /// <summary>
    /// Every ready passive skill whose passiveType matches fires, not just one.
    /// </summary>
    public void PassiveCheck(PassiveSkillType checkType,Unit _tarU = null)
    {
        for (int i = 0; i < allSkillData.Count; i++)
        {
            if(allSkillData[i].SkillConfig.IsPassive&& allSkillData[i].passiveType ==checkType)
            {
                if (IsSkillReady(allSkillData[i].SkillConfig.ID))
                {
                    UseSkill(allSkillData[i].SkillConfig.ID,_tarU);
                }
            }
        }
    }
    /// <summary>
    /// Shortest range of any active skill, ready or not. Stays 99999 when the unit has no active
    /// skill.
    /// </summary>
    void RefreshMinAttackDis()
    {
        float minDis = 99999;
        for (int i = 0; i < allSkillData.Count; i++)
        {
            if (!allSkillData[i].SkillConfig.IsPassive)
            {
                float dis = GameControl.Instance.GetAttackDistance(belongUnit, allSkillData[i].SkillConfig);
                if (dis < minDis)
                {
                    minDis = dis;
                }
            }
           
        }
        MinAttackDis = minDis;
    }
}
