using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战争之歌
/// </summary>
public class Skill_Master_10007: MasterSkillEntityBase
{
    public new const int ID =10007;

    private bool changingFxSpeed = false;
    private SkillPart_CreateFx createFxSkillPart = null;
    public Skill_Master_10007(int id)
    : base(id)
    {
    }

    /// <summary>
    /// Ground effect whose lifetime grows with level, with a lasting damage area that ticks every
    /// 0.3 seconds.
    /// </summary>
    public override void InitSkill(Vector3 targetPos,int lv)
    {
        base.InitSkill(targetPos,lv);
        List<SkillGroupBase> curSkillGrp = new List<SkillGroupBase>();

        SkillGroupBase fxGroup = new SkillGroupBase();
        fxGroup.SetLv(lv);
        fxGroup.Init(null,null,this.ConfigData);
        List<SkillPartBase> skillPart = new List<SkillPartBase>();
        createFxSkillPart = new SkillPart_CreateFx(fxGroup,new SkillPartConditionBase(),true)
        {
            UseShotPoint = false,
            goScale = 5.2f * Vector3.one,
            fxOffsetPos = new Vector3(0f,0f,0f),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 3f + 0.5f * CurLv,
            delayTime = 0f,
            needAddToPlayer = false,
            tarPos = targetPos
        };
        skillPart.Add(createFxSkillPart);
        // Flags Update to stretch the effect's playback to the level-based lifetime once the
        // effect object exists.
        changingFxSpeed = true;
        skillPart.Add(new SkillPart_AddCollider(fxGroup, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Stay,
            damage = ConfigData.Damage,
            hitTimes = 999,
            itttime = 0.3f,
            delayTime = 0f
        });
        fxGroup.SetParts(skillPart);
        curSkillGrp.Add(fxGroup);
        SetGroups(curSkillGrp);
    }

    /// <summary>
    /// Waits until the effect object has been created, then sets its play speed once and clears the
    /// flag.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (changingFxSpeed && createFxSkillPart != null && createFxSkillPart.EffectGo)
        {
            FxDurationMono fxd = createFxSkillPart.EffectGo.GetComponent<FxDurationMono>();
            if (fxd)
            {
                fxd.ChangeSpeed(createFxSkillPart.LiveTime);
            }

            changingFxSpeed = false;
        }
    }
}
