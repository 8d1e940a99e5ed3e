using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Burrows, travels to the farthest enemy, then surfaces with an area hit; the selection ring is
/// hidden meanwhile.
/// </summary>
public class Skill_2005 : SkillEntityBase
{
    public const int ID = 2005;
    public Skill_2005(int id) : base(id)
    {
    }

    private Unit unit;

  

    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        // The passed-in target is replaced before base init, so ConfigData and every group use the
        // farthest unit.
        tarunit = RoomDataManager.Ins.GetFurthestUnits(unit.UnitType, unit.transform.position);
        base.InitSkill(unit, tarunit, lv);
       
        this.unit = unit;
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);

        //技能执行内容
        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        // Dig effect at the start position, captured now, because the caster moves away afterward.
        skillParts.Add(new SkillPart_CreateFxOutOfPart(part, new SkillPartCondition_Time(0.5f, unit))
        {
            UseShotPoint = false,
            goScale = Vector3.one * 0.5f,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1.5f,
            needAddToPlayer = false,
            UseTarPos = true,
            targetPos = unit.transform.position
        });
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), "down", true));
        skillParts.Add(new SkillPart_EndAttackWithTime(part, new SkillPartConditionBase(), 0.8f, true));


        //技能执行过程
        SkillGroupBase castPart = new SkillGroupBase();
        castPart.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> castSkillParts = new List<SkillPartBase>();

        // The travel group; its effect is attached to the caster and lasts until the group ends.
        castSkillParts.Add(new SkillPart_CreateCastFx(castPart, new SkillPartConditionBase())
        {
            UseShotPoint = false,
            goScale = Vector3.one * 1f,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = ConfigData.SkillCastObjName,
            LiveTime = 999f,
            needAddToPlayer = true,


        });
        castSkillParts.Add(new SkillPart_AimUnit(castPart, new SkillPartConditionBase() ,false, 999f, true));
        // Moves to the target with collisions disabled, so other units cannot block the path.
        castSkillParts.Add(new SkillPart_NormalMove(castPart, new SkillPartConditionBase(), 0, true));
        castSkillParts.Add(new SkillPart_UnitColliderDisable(castPart, new SkillPartConditionBase(), 999));

        // 3 s of invincibility covers the travel; if the travel takes longer, the buff ends first.
        BuffData buff = new BuffData()
        {
            fromUnit = unit,
            buffType = BuffType.Invincible,
            buffTime = 3f
        };
        castSkillParts.Add(new SkillPart_AddBuff(castPart, new SkillPartConditionBase(), new List<BuffData>() { buff }));

        //技能执行过程
        SkillGroupBase finishPart = new SkillGroupBase();
        finishPart.Init(unit, tarunit, ConfigData);

        List<SkillPartBase> finishSkillParts = new List<SkillPartBase>();

        // The surfacing group runs only after travel ends, chained part, then castPart, then
        // finishPart.
        finishSkillParts.Add(new SkillPart_PlayAni(finishPart, new SkillPartConditionBase(), "up", false));

        finishSkillParts.Add(new SkillPart_CreateFx(finishPart, new SkillPartConditionBase(), false)
        {
            UseShotPoint = false,
            goScale = Vector3.one * 0.5f,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 1.5f,
            needAddToPlayer = true,
            needLogicFinish = true,
         
        });
        // A 0.1 s pulse at the exit point that hits each enemy inside once.
        finishSkillParts.Add(new SkillPart_AddCollider(finishPart, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 999,
            liveTime = 0.1f
        });

        finishSkillParts.Add(new SkillPart_EndAttackWithTime(finishPart, new SkillPartConditionBase(), 0.5f));

        //添加到技能集合中
        part.SetParts(skillParts);
        castPart.SetParts(castSkillParts);
        finishPart.SetParts(finishSkillParts);

        castPart.SetNext(finishPart);
        part.SetNext(castPart);
        skillGroups.Add(part);
        SetGroups(skillGroups);
        // Restored on both break and end, so an interrupted burrow does not leave the ring hidden.
        unit.UnitProperty.HideSelected = true;
    }

    
    public override void EneityBreak()
    {
        base.EneityBreak();
        unit.UnitProperty.HideSelected = false;
    }
    public override void EneityEnd()
    {
        base.EneityEnd();
        unit.UnitProperty.HideSelected = false;
    }


}
