using UnityEngine;
using System;

/// <summary>
/// Removes the caster when started, either at once or through its normal death.
/// </summary>
public class SkillPart_KillSelf : SkillPartBase
{
    bool _dieImmedialtly;
    public SkillPart_KillSelf(SkillGroupBase _belongGroup, SkillPartConditionBase condition, bool dieImmedialtly) : base(_belongGroup, condition)
    {
        _dieImmedialtly = dieImmedialtly;
    }
    public override void Action() { }

    public override void Start() {

        if (_dieImmedialtly)
        {
            // On the immediate path the caster is destroyed, its HP bar recycled and the battle
            // end checked.
            if(tv!=null &&tv.BelongUnit!=null)
            {
                tv.BelongUnit.UnitDestroy(true);
                tv.BelongUnit.HpItem?.Recycle();
            }
            GameMode_Base.Ins.EndCheck(false);
        }
        else
        {
            // This path has no null check and needs tv.BelongUnit.
            tv.BelongUnit.NewDie();
        }
        
    }
    

    
}
