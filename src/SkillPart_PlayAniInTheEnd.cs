using UnityEngine;
using System;

/// <summary>
/// 延后播放动画
/// </summary>
public class SkillPart_PlayAniInTheEnd : SkillPartBase
{
    String aniName;
    float crossTime;
    bool needCross = true;
    public SkillPart_PlayAniInTheEnd(SkillGroupBase _belongGroup, SkillPartConditionBase condition, string _aniName, bool _cross=true, float _crossTime = 0.1f) : base(_belongGroup, condition)
    {
        aniName = _aniName;
        crossTime = _crossTime;
        needCross = _cross;
    }
    public override void Start() { }
    public override void Action() { }
    public override void End() {
        base.End();
        // The caster is checked when the part ends, since it may have died during the part.
        if (!tv.BelongUnit.Dead)
        {
            if(needCross)
            {
                tv.BelongUnit.animator.CrossFade(aniName, crossTime);
            }
            else
            {
                tv.BelongUnit.animator.Play(aniName);
            }
        }
    }
  
}
