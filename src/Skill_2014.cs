using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;


/// <summary>
/// 技能2014
/// </summary>
public class Skill_2014 : SkillEntityBase
{
    public const int ID = 2014;

    public Skill_2014(int id) : base(id)
    {
    }

    //Setting
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);


        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        //PartGroup1
        SkillGroupBase skillGroupBase = new SkillGroupBase();
        skillGroupBase.Init(unit, tarunit, ConfigData, false);

        var skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_CreateFx(skillGroupBase, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one * 0.5f, fxOffsetPos = Vector3.zero, fxName = ConfigData.SkillAttackObjName,
            LiveTime = 0.7f, delayTime = 0.3f
        });

        // A central projectile at 1.35 times the fly speed. Its collider deals no damage and only
        // triggers the hit effect and the follow-up.
        skillParts.Add(new SkillPart_FlyFollow(skillGroupBase, new SkillPartConditionBase(), FlyMode.Line,
            ConfigData.FlySpeed * 1.35f));
        skillParts.Add(new SkillPart_AddCollider(skillGroupBase, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = 0, hitTimes = 1,
            hitEffectRes = ConfigData.SkillHitEffectObjName
        });
        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), ConfigData.AttackAniName));
        skillParts.Add(new SkillPart_EndAttackWithTime(skillGroupBase, new SkillPartConditionBase(), 0.3f));
        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), false, 999f));
        //UserBehaviour

        skillGroupBase.SetParts(skillParts);

        // All five shards hang off the same group through SetNext and launch when the central
        // projectile hits.
        for (var i = 0; i < 5; i++)
        {
            //PartGroup1
            SkillGroupBase skillGroupBase1 = new SkillGroupBase();
            skillGroupBase1.Init(unit, tarunit, ConfigData, false);

            var skillParts1 = new List<SkillPartBase>();
            skillParts1.Add(new SkillPart_CreateFx(skillGroupBase1, new SkillPartConditionBase(), false)
            {
                UseShotPoint = true,
                goScale = Vector3.one * 0.5f, fxOffsetPos = Vector3.zero, fxName = ConfigData.SkillCastObjName,
                LiveTime = 0.8f, objActive = false, delayTime = 0.05f
            });
            // Shards are spread in a fan 17.5 degrees apart. For i from 0 to 4, the angles are
            // -35, -17.5, 0, 17.5 and 35 degrees around the vertical axis.
            var angle = 17.5f;
            skillParts1.Add(new SkillPart_FlyFollow(skillGroupBase1, new SkillPartConditionBase(), FlyMode.AngleFly,
                ConfigData.FlySpeed * 3f,
                6f, Quaternion.AngleAxis(-angle * 2 + i * angle, Vector3.up)) {needLogicEnd = false});
            skillParts1.Add(new SkillPart_AddCollider(skillGroupBase1, new SkillPartConditionBase())
            {
                damageType = SkillDamageType.Once,
                damage = GameControl.Instance.CalAttackValue(unit, ConfigData), hitTimes = 999,
                liveTime = 0.3f
            });

            //UserBehaviour
            skillGroupBase1.SetParts(skillParts1);

            skillGroupBase.SetNext(skillGroupBase1);
        }


        skillGroups.Add(skillGroupBase);
        //UserBehaviour
        SetGroups(skillGroups);
    }


    public override void Update()
    {
        base.Update();
        
    }
}
