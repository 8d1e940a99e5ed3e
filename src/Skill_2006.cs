using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Charges along a track toward the target while a looping sound plays, hitting the first enemy it
/// touches.
/// </summary>
public class Skill_2006 : SkillEntityBase
{
    /// <summary>
    /// Zero makes the effect, the move and the break-time change all start immediately.
    /// </summary>
    protected float delay = 0f;
    public Skill_2006(int id) : base(id)
    {

    }
    public const int ID = 2006;

    AudioSource source;
    public override void InitSkill(Unit unit, Unit tarunit, int lv)
    {
        base.InitSkill(unit, tarunit, lv);
        List<SkillGroupBase> skillGroups = new List<SkillGroupBase>();

        SkillGroupBase part = new SkillGroupBase();
        part.Init(unit, tarunit, ConfigData);
        List<SkillPartBase> skillParts = new List<SkillPartBase>();

        skillParts.Add(new SkillPart_CreateFx(part, new SkillPartConditionBase(), false)
        {
            UseShotPoint = false,
            goScale = Vector3.one,
            fxOffsetPos = new Vector3(0, 0, 0),
            fxName = ConfigData.SkillAttackObjName,
            LiveTime = 999f,
            delayTime = delay,
            needAddToPlayer = true,
        });
        // Lives as long as the charge but hitTimes is 1, so it deals damage only once.
        skillParts.Add(new SkillPart_AddCollider(part, new SkillPartConditionBase())
        {
            damageType = SkillDamageType.Once,
            damage = GameControl.Instance.CalAttackValue(unit, ConfigData),
            liveTime = 999f,
            hitTimes = 1
        }); ;
        skillParts.Add(new SkillPart_PlayAni(part, new SkillPartConditionBase(), ConfigData.AttackAniName, true));
        skillParts.Add(new SkillPart_PlayAniInTheEnd(part, new SkillPartConditionBase(), "idle", true));
        skillParts.Add(new SkillPart_TrackMove(part, new SkillPartCondition_Time(delay, unit), tarunit));
        // A break time of 999 keeps the charge from being interrupted by normal means.
        skillParts.Add(new SkillPart_SetCanBreakTime(part, new SkillPartCondition_Time(delay, unit), 999));

        part.SetParts(skillParts);
        skillGroups.Add(part);
        SetGroups(skillGroups);
        // The source is kept so the loop can be stopped on break or end; otherwise it would keep
        // playing.
        source = GameControl.Instance.PlaySoundBattleByName("2006" , true);
    }

    public override void EneityBreak()
    {
        base.EneityBreak();
        // Checks for a live source because a break may happen after the source is destroyed.
        if(source)     GameControl.Instance.StopSound(source);
    }

    public override void EneityEnd()
    {
        base.EneityEnd();
        GameControl.Instance.StopSound(source);
    }

}
