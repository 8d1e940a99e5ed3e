using System.Collections.Generic;
using Valnotia.Timer;
using UnityEngine;

/// <summary>
/// 技能2010
/// </summary>
public class Skill_2010 : SkillEntityBase
{
    public const int ID = 2010;

    public Skill_2010(int id) : base(id)
    {
    }

    private AudioSource source;
    private bool stopped;
    //Setting
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);
        stopped = false;

        Vector3 dir = (tarunit.transform.position - unit.transform.position).normalized;
        // The turnaround point lies FlySpeed × 0.9 units ahead of the shot point toward the
        // target, so FlySpeed here acts as a distance rather than a speed.
        Vector3 posTarget = unit.shotPoint.position + dir * ConfigData.FlySpeed * 0.9f;

        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        //PartGroup1
        SkillGroupBase skillGroupBase = new SkillGroupBase();
        skillGroupBase.Init(unit, tarunit, ConfigData, false);

        var skillParts = new List<SkillPartBase>();
        skillParts.Add(new SkillPart_CreateFx(skillGroupBase, new SkillPartConditionBase(), false)
        {
            UseShotPoint = true,
            goScale = Vector3.one * 1f, fxOffsetPos = new Vector3(0, 0f, 0), fxName = ConfigData.SkillAttackObjName,
            LiveTime = 2f, delayTime = 0.3f,
            needAddToPlayer = false
        });
        // Continuous damage every 0.5s while units stay inside, lasting as long as the effect
        // does.
        skillParts.Add(new SkillPart_AddCollider(skillGroupBase, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Stay,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData), hitTimes = 999,
            liveTime = 999f, itttime = 0.5f,
        });
        skillParts.Add(new SkillPart_PlayAni(skillGroupBase, new SkillPartConditionBase(), ConfigData.AttackAniName));
        //一直面对攻击目标
        skillParts.Add(new SkillPart_AimUnit(skillGroupBase, new SkillPartConditionBase(), false, 999f));
        // Flies out to posTarget and back over 0.75s.
        skillParts.Add(new SkillPart_FlyFollow(skillGroupBase, new SkillPartConditionBase(), FlyMode.PingPongFly,
            posTarget, 0.75f));
        skillParts.Add(new SkillPart_PlayAniInTheEnd(skillGroupBase, new SkillPartConditionBase(),
            "SwordShieldAnim_end", false));

        //UserBehaviour

        skillGroupBase.SetParts(skillParts);

        skillGroups.Add(skillGroupBase);


        SetGroups(skillGroups);
        
        // The looping sound starts 0.5s later. If the skill ends before then, the sound is not
        // started.
        TimerManager.Instance.Excute(0.5f, ()=>{
            if (stopped) return;
            source = GameControl.Instance.PlaySoundBattleByName(ID.ToString(),true);
        }); 
    }
    
    /// <summary>
    /// Breaking and ending both stop the looping sound.
    /// </summary>
    public override void EneityBreak()
    {
        base.EneityBreak();
        stopped = true;
        GameControl.Instance.StopSound(source);
    }

    public override void EneityEnd()
    {
        base.EneityEnd();
        stopped = true;
        GameControl.Instance.StopSound(source);
    }
    
}
