using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 枪炮强射
/// </summary>
public class Skill_Master_10002 : MasterSkillEntityBase
{
    public new const int ID = 10002;
    public Skill_Master_10002(int id)
    : base(id)
    {
    }

    /// <summary>
    /// Builds an impact marker, three timed damage pulses at the target, and 30 arrows that fall on
    /// scattered points around it.
    /// </summary>
    public override void InitSkill(Vector3 targetPos, int lv)
    {
        base.InitSkill(targetPos, lv);
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();

        Vector3 createPos = new Vector3(30f, -1.75f, 0f);
        // Arrows travel at 30 units per second, so a target 60 units away takes 2 seconds.
        float flyTime = Vector3.Distance(createPos, targetPos) / 30f;

        SkillGroupBase fxGroupEx = new SkillGroupBase();
        fxGroupEx.SetLv(lv);
        fxGroupEx.Init(null,null,this.ConfigData);
        List<SkillPartBase> skillPart1 = new List<SkillPartBase>();
        skillPart1.Add(new SkillPart_CreateFx(fxGroupEx,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 2.7f * Vector3.one,
            fxOffsetPos = new Vector3(0f, 0.1f, 0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 2f,
            delayTime = flyTime,
            needAddToPlayer = false,
            tarPos = targetPos
        });
        fxGroupEx.SetParts(skillPart1);
        curSkillGrp.Add(fxGroupEx);

        for (int i = 0; i < 3; i++)
        {
            SkillGroupBase fxGroup1 = new SkillGroupBase();
            fxGroup1.SetLv(lv);
            fxGroup1.Init(null,null,this.ConfigData);
            List<SkillPartBase> skillPart2 = new List<SkillPartBase>();
            skillPart2.Add(new SkillPart_CreateFx(fxGroup1,new SkillPartConditionBase(),true)
            {
                UseShotPoint = false,
                goScale = 2.3f * Vector3.one,
                fxOffsetPos = new Vector3(0f, 0.1f, 0f),
                fxName = "Circle_Normal",
                LiveTime = 0.3f,
                delayTime = flyTime + i * 0.25f,
                needAddToPlayer = false,
                tarPos = targetPos
            });
            skillPart2.Add(new SkillPart_AddCollider(fxGroup1, new SkillPartConditionBase())
            {
                damageType = SkillDamageType.Once,
                damage = ConfigData.Damage,
                hitTimes = 999,
                liveTime = 0.15f
            });
            fxGroup1.SetParts(skillPart2);
            curSkillGrp.Add(fxGroup1);
        }

        // count tracks tries since the last accepted point; findCount tracks how many points have
        // been accepted.
        int count =0;
        List<Vector3> posLst = new List<Vector3>();
        int findCount = 0;
        // Picks exactly 30 landing points on a ring 0.4 to 5 units from the target, 0.7 below it,
        // keeping points apart where possible.
        while (findCount < 30)
        {
            bool isCheckOk = true;
            float randomAngle = UnityEngine.Random.Range(0f, 2 * 3.1416f);
            float randomDis = UnityEngine.Random.Range(0.4f, 5f);
            Vector3 randomTarPos = targetPos + new Vector3(randomDis * Mathf.Cos(randomAngle),-0.7f,randomDis * Mathf.Sin(randomAngle));
            count++;
            // For the first 19 tries a point is rejected if it is within about 0.71 units (squared
            // distance 0.5) of an earlier point; from the 20th try on the spacing check is
            // skipped, so the loop always ends.
            if (count < 20)
            {
                //如果在20次内，找到随机位置满足条件，则次数重置
                for (int i = 0; i < posLst.Count; i++)
                {
                    if (Vector3.SqrMagnitude(posLst[i] - randomTarPos) < 0.5)
                    {
                        isCheckOk = false;
                    }
                }
            }
            else
            {
                Debug.LogWarning("随机达到20次");
            }

            if (isCheckOk)
            {
                posLst.Add(randomTarPos);
                findCount++;
                count = 0;
            }
        }

        for (int i = 0; i < 30; i++)
        {
            // Integer division groups the arrows in tens: i 0 to 9 gives rate 0, 10 to 19 gives
            // 0.25, 20 to 29 gives 0.5.
            float rate = i / 10 * 0.25f;
            SkillGroupBase skillGroup = new SkillGroupBase();
            skillGroup.SetLv(lv);
            skillGroup.Init(null,null,this.ConfigData);
            List<SkillPartBase> skillPart = new List<SkillPartBase>();
            
            skillPart.Add(new SkillPart_CreateFx(skillGroup,new SkillPartConditionBase(),true)
            {
                UseShotPoint = false,
                goScale = 1f * Vector3.one,
                fxOffsetPos = new Vector3(0f, 0f, 0f),
                fxName = ConfigData.SkillCastObjName,
                LiveTime = 3f,
                delayTime = rate * 0.7f,
                needAddToPlayer = false,
                needLogicFinish = true,
                tarPos = createPos + (posLst[i] - targetPos) * 0.5f,
                defaultRotation = Quaternion.LookRotation(posLst[i] - createPos),
            });
            skillPart.Add(new SkillPart_ArrowJumpShot(skillGroup,new SkillPartConditionBase(),posLst[i],flyTime,10f));
            // Fade start is staggered by wave: the first ten at flyTime + 1, the last ten at
            // flyTime + 1.15.
            skillPart.Add(new SkillPart_FadeMaterial(skillGroup,new SkillPartConditionBase(),new Color(1f, 1f, 1f, 1f),0.5f,flyTime + 1f + rate * 0.3f,""));

            skillGroup.SetParts(skillPart);
            curSkillGrp.Add(skillGroup);
        }
        
        SetGroups(curSkillGrp);
        
        AudioManager.Instance.PlaySound("wanjianqifa1", false, null);

    }
}
