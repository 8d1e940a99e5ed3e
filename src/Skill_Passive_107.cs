using System.Collections.Generic;
using UnityEngine;
public class Skill_Passive_107 : PassSkillEntityBase
{
    public const int ID = 107; //技能ID    
    public Skill_Passive_107(int id) : base(id)
    {
    }
    /// <summary>
    /// Attaches a lasting aura to the caster. Its scale follows SkillRange and it pulses damage
    /// every 2 s.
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
            // The effect is scaled by SkillRange, so the collider on the prefab grows with the
            // range.
            UseShotPoint = false,
            goScale = Vector3.one * ConfigData.SkillRange,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = this.ConfigData.SkillAttackObjName,
            LiveTime = 9999,
            delayTime = 0,
            needAddToPlayer = true
        });
        firstParts.Add(new SkillPart_AddCollider(first, new SkillPartConditionBase()
        {
        })
        {
            damageType = SkillDamageType.Stay,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            hitTimes = 99999,
            liveTime = 9999,
            itttime = 2,
            hitEffectRes = ConfigData.SkillHitEffectObjName,
            hitPosAtUnit = true,
        });
        // Ends the attack after 0.1 s while the aura effect and collider go on running.
        firstParts.Add(new SkillPart_EndAttackWithTime(first, new SkillPartConditionBase() { }, 0.1f, false));
        first.SetParts(firstParts);
        groups.Add(first);
        SetGroups(groups);
    }
}
