using UnityEngine;
using System;

/// <summary>
/// Opens an interrupt window: the skill can be broken until canBreakTime runs out.
/// </summary>
public class SkillPart_SetCanBreakTime : SkillPartBase
{
    protected float canBreakTime;

    /// <summary>
    /// The 999 s default keeps the window open for the whole skill in practice.
    /// </summary>
    public SkillPart_SetCanBreakTime(SkillGroupBase _belongGroup, SkillPartConditionBase condition, float _canbreakTime= 999f) : base(_belongGroup, condition)
    {
        canBreakTime = _canbreakTime;
    }

    public override void Start() {
        tv.CanBreak = true;
        Check();
    }
    public override void Action()
    {
        if (canBreakTime > 0)
        {
            // Uses the unit's own delta time, so slowing the unit stretches the window.
            canBreakTime -= tv.BelongUnit.UnitDeltaTime;
            Check();
        }
    }
    public override void End() { base.End(); }
    void Check()
    {
        if (canBreakTime <= 0)
        {
            tv.CanBreak = false;
        }
    }

}
