using UnityEngine;
using System;

/// <summary>
/// Fires an animator trigger on the caster when the part starts.
/// </summary>
public class SkillPart_SetAniTrigger : SkillPartBase
{
    string triggerName;

    public SkillPart_SetAniTrigger(SkillGroupBase _belongGroup, SkillPartConditionBase condition, string _triggerName) : base(_belongGroup, condition)
    {
        triggerName = _triggerName;
    }

    public override void Start() {

        // The trigger name must exist in the animator controller.
        tv.BelongUnit.animator.SetTrigger(triggerName);
    }
    public override void Action() { }
    public override void End()
    {
       
    }


}
