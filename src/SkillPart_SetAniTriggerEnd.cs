using UnityEngine;
using System;

/// <summary>
/// Fires an animator trigger on the caster when the part ends, after the base end logic.
/// </summary>
public class SkillPart_SetAniTriggerEnd : SkillPartBase
{
    string triggerName;

    public SkillPart_SetAniTriggerEnd(SkillGroupBase _belongGroup, SkillPartConditionBase condition, string _triggerName) : base(_belongGroup, condition)
    {
        triggerName = _triggerName;
    }

    public override void Start() {}
    public override void Action() { }
    public override void End()
    {
        base.End();
        tv.BelongUnit.animator.SetTrigger(triggerName);
    }
}
