using System.Collections;using System.Collections.Generic;using UnityEngine;

/// <summary>
/// Skill part that turns off the owner's navigation agent and base collider for a time, then turns
/// them back on.
/// </summary>
public class SkillPart_UnitColliderDisable : SkillPartBase
{
    float disableTime;

    public SkillPart_UnitColliderDisable(SkillGroupBase _belongGroup, SkillPartConditionBase condition,float _time) : base(_belongGroup, condition)
    {
        disableTime = _time;
    }

    public override void Start()
    {
        // With no positive duration nothing is disabled, but End still re-enables both components.
        if (disableTime > 0)
        {
            Enable(false);
        }
    }
    public override void Action()
    {
        if (disableTime > 0)
        {
            // Uses unscaled frame time, so owner time scaling does not shorten or lengthen the
            // window.
            disableTime -= Time.deltaTime;
            if (disableTime <= 0)
            {
                End();
            }
        }
    }
    public override void End()
    {
        base.End();
        Enable(true);
    }
    void Enable(bool e)
    {
        tv.BelongUnit.agent.enabled = e;
        tv.BelongUnit.baseCollider.enabled = e;
    }
}
