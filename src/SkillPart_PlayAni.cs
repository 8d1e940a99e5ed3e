using UnityEngine;
using System;

/// <summary>
/// Plays an animation on the caster when this part starts.
/// </summary>
public class SkillPart_PlayAni : SkillPartBase
{
    String aniName;
    float crossTime;
    bool needCross = true;
    public SkillPart_PlayAni(SkillGroupBase _belongGroup, SkillPartConditionBase condition,String _aniName,bool cross=true, float _crossTime = 0.1f) : base(_belongGroup, condition)
    {
        aniName = _aniName;
        crossTime = _crossTime;
        needCross = cross;
    }

    public override void Start() {
        // Dead units are left alone so a skill cannot override the death animation.
        if (!tv.BelongUnit.Dead)
        {
            if (needCross)
            {
                // CrossFade blends over crossTime, 0.1 s by default; Play switches at once.
                tv.BelongUnit.animator.CrossFade(aniName, crossTime);
            }
            else
            {
                tv.BelongUnit.animator.Play(aniName);
            }
        }
    }
    public override void Action() { }
    public override void End() {
      
    }


}
