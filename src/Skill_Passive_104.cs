using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能ID                                               
/// </summary>
public class Skill_Passive_104 : PassSkillEntityBase
{
    public const int ID = 104; //技能ID    
    public Skill_Passive_104(int id) : base(id)
    {
    }


    /// <summary>
    /// Builds two chained groups: the first shows the attack effect and jumps the caster in place,
    /// the second shows the cast effect and a damage zone. Only the first is registered, so the
    /// second starts only through SetNext.
    /// </summary>
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        List<SkillGroupBase> groups = new List<SkillGroupBase>();
        //第一组
        SkillGroupBase first = new SkillGroupBase();
        first.Init(unit, tarunit, ConfigData, false);
        List<SkillPartBase> firstParts = new List<SkillPartBase>();

        //第一步
        firstParts.Add(new SkillPart_CreateFx(first, new SkillPartConditionBase()
        {
        }, true)
        {
            UseShotPoint = false,
            goScale = Vector3.one * 1f,
            fxOffsetPos = new Vector3(0, 2, 0),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 4,
            delayTime = 0,
            needAddToPlayer = false,
            tarPos = unit.transform.position,
            needLogicFinish = false,
        });



        // Jumps to the caster's own current position, so the caster lands where it took off.
        firstParts.Add(new SkillPart_DoJump(first, new SkillPartConditionBase()
        {
        }, unit.transform.position, 0.5f, 4, true)); ;



        first.SetParts(firstParts);

        //第二组											 
        SkillGroupBase second = new SkillGroupBase();
        second.Init(unit, tarunit, ConfigData, false);
        List<SkillPartBase> secondPart = new List<SkillPartBase>();

        secondPart.Add(new SkillPart_CreateFx(second, new SkillPartConditionBase()
        {
        }, true)
        {
            UseShotPoint = false,
            goScale = Vector3.one * 5.2f,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = this.ConfigData.SkillCastObjName,
            LiveTime = 4.3f,
            delayTime = 0,
            needAddToPlayer = false,
            tarPos = unit.transform.position,
        });



        // Hit count 999 with a 0.3 s interval makes a repeating damage zone that lasts as long as
        // the effect, about 4.3 s.
        secondPart.Add(new SkillPart_AddCollider(second, new SkillPartConditionBase() { })
        {
            damageType = SkillDamageType.Stay,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 999,
            itttime = 0.3f,
            delayTime = 0,
        });




        second.SetParts(secondPart);


        // The second group is reached only through this link and is not added to groups.
        first.SetNext(second);
        groups.Add(first);


        SetGroups(groups);
    }

}
