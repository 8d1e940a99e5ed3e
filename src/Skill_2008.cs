using System;
using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;

/// <summary>
/// 技能2008
/// </summary>
public class Skill_2008 : SkillEntityBase
{
    /// <summary>
    /// Identifier used when playing this skill's sound effects.
    /// </summary>
    public const int ID = 2008;

    public Skill_2008(int id) : base(id)
    {
    }

    //Setting
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);

        Vector3 targetPos = tarunit.transform.position;
        Vector3 startPos = unit.transform.position;
        var distance = Vector3.Distance(targetPos, startPos);
        // Projectile travel time in seconds; for example, a distance of 10 at FlySpeed 20 gives
        // 0.5s. A FlySpeed of zero would divide by zero, and nothing here guards against it.
        var flyTime = distance / ConfigData.FlySpeed;

        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        //PartGroup1
        SkillGroupBase skillGroupBase = new SkillGroupBase();
        skillGroupBase.Init(unit, tarunit, ConfigData, false);

        var skillParts = new List<SkillPartBase>();
        // Impact effect at the target. It is delayed to arrive about 0.1s before the arrows land
        // and is clamped so it never gets a negative delay.
        skillParts.Add(new SkillPart_CreateFx(skillGroupBase, new SkillPartCondition_Time(0.5f, unit, false), true)
        {
            goScale = Vector3.one * 1f, fxOffsetPos = new Vector3(0, 0f, 0), fxName = ConfigData.SkillAttackObjName,
            LiveTime = flyTime + 1f, delayTime = Mathf.Clamp(flyTime - 0.1f, 0f, 999f),
            needAddToPlayer = false, deadBreak = true, needLogicFinish = true,
            useUnitDeltaTime = false, tarPos = targetPos
        });


        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), ConfigData.AttackAniName));
        //关闭攻击
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroupBase, new SkillPartConditionBase(), 1f));
        //一直面对攻击目标
        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), false, 999f));

        // After 0.3s, hides bodies tagged "Arrow" for 1s.
        skillParts.Add(new SkillPart_DisableBodyWithTag(skillGroupBase,
            new SkillPartCondition_Time(0.3f, unit, false), "Arrow", 1f, true));
        skillParts.Add(new SkillPart_AddCollider(skillGroupBase, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData), hitTimes = 999,
            liveTime = 0.15f, delayTime = 0.1f,
        });
        //UserBehaviour

        skillGroupBase.SetParts(skillParts);


        // Number of scattered arrows. The position list below and the group loop both depend on
        // this count matching.
        int maxCount = 5;

        List<Vector3> tarPosList = new List<Vector3>();

        var count = 0;
        // The counter only advances when a position is accepted, so the loop always ends with
        // exactly maxCount positions.
        for (var i = 0; i < maxCount;)
        {
            var isAdd = true;
            //随机位置
            float radius = UnityEngine.Random.Range(0f, 6.2832f);
            float range = UnityEngine.Random.Range(0.1f, 1.8f);
            var tarPos = targetPos + new Vector3
                (
                    range * Mathf.Cos(radius),
                    -0.5f,
                    range * Mathf.Sin(radius)
                );

            count++;
            // For the first 19 tries, a position closer than about 0.71 units (squared distance
            // 0.5) to an earlier one is rejected. After that, the next candidate is accepted
            // anyway, so the loop cannot spin forever.
            if (count < 20)
            {
                for (var n = 0; n < tarPosList.Count; n++)
                {
                    if (Vector3.SqrMagnitude(tarPosList[n] - tarPos) < 0.5f)
                    {
                        isAdd = false;
                        break;
                    }
                }
            }
            else
            {
                Debug.LogWarning("随机达到20次");
            }

            if (isAdd)
            {
                tarPosList.Add(tarPos);
                i++;
                // The attempt counter resets for each arrow, giving every arrow its own 20-try
                // budget.
                count = 0;
            }
        }


        for (var i = 0; i < maxCount; i++)
        {
            //PartGroup1
            SkillGroupBase skillGroupBase1 = new SkillGroupBase();
            skillGroupBase1.Init(unit, tarunit, ConfigData, false);

            var skillParts1 = new List<SkillPartBase>();
            skillParts1.Add(new SkillPart_CreateFx(skillGroupBase1, new SkillPartConditionBase(), false)
            {
                needAddToPlayerShotPoint = true,
                goScale = Vector3.one * 1.2f, fxOffsetPos = new Vector3(1.27f, 0.3f - i * 0.15f, 0f),
                fxName = ConfigData.SkillCastObjName,
                LiveTime = flyTime + 1.5f, defaultRotation = Quaternion.Euler(-10 + i * 5, 90, 0),
                needLogicFinish = false
            });

            skillParts1.Add(new SkillPart_ArrowJumpShot(skillGroupBase1,
                new SkillPartCondition_Time(0.5f, unit, false),
                tarPosList[i], flyTime, 5f));
            skillParts1.Add(new SkillPart_FadeMaterial(skillGroupBase1,
                new SkillPartCondition_Time(0.5f, unit, false),
                new Color(1f, 1f, 1f, 1f), 0.5f, flyTime + 0.5f, "")
            {
                EndAll = true, fadeParticle = true
            });
            skillParts1.Add(new SkillPart_EndAttackWithTime(skillGroupBase1, new SkillPartConditionBase(), 1f));
            //可被打断时间
            skillParts1.Add(new SkillPart_SetCanBreakTime(skillGroupBase1, new SkillPartConditionBase(), 0.5f));
            skillParts1.Add(new SkillPart_SetMaterialColor(skillGroupBase1, new SkillPartConditionBase(),
                new Color(1f, 1f, 1f, 1f))
            {
                activeParticle = true
            });
            //UserBehaviour

            skillGroupBase1.SetParts(skillParts1);


            skillGroups.Add(skillGroupBase1);
        }

        // The main group goes last, after the five arrow groups.
        skillGroups.Add(skillGroupBase);

        SetGroups(skillGroups);
    }
}
