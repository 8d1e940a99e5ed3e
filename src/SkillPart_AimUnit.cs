using System;
using UnityEngine;

/// <summary>		
/// 坐标移动到指定Unit
/// </summary>
public class SkillPart_AimUnit : SkillPartBase
{
    private bool isUpdate;
    private bool endAim;
    private float updateTime = 0;
    /// <summary>
    /// When isUpdate is set, the caster keeps facing the target for updateTime seconds. endAim
    /// turns it once more on End.
    /// </summary>
    public SkillPart_AimUnit(SkillGroupBase _belongGroup, SkillPartConditionBase condition, bool _isUpdate = false, float _updateTime = 999f, bool _endAim = false)
        : base(_belongGroup, condition)
    {
        isUpdate = _isUpdate;
        updateTime = _updateTime;
        endAim = _endAim;
    }

    public override void Start()
    {
        DoRotate();
    }

    public override void Action()
    {
        if (isUpdate)
        {
            // Tracking pauses while the caster is dead or cannot act, and the timer does not count
            // down then.
            if (!tv.BelongUnit.Dead && tv.BelongUnit.CanDoAI)
            {
                updateTime -= Time.deltaTime;                                                                   
                if (updateTime > 0)
                {
                    DoRotate();
                }
            }
        }
    }
    public override void End()
    {
        if (endAim)
        {
            DoRotate();
        }
    }

    void DoRotate()
    {
        Vector3 p = tv.BelongUnit.transform.position;
        Vector3 tp = tv.TargetPos;
        // Height is dropped so the caster only turns around the vertical axis. Equal positions
        // give a zero vector.
        tv.BelongUnit.transform.rotation = Quaternion.LookRotation(new Vector3(tp.x, 0, tp.z) - new Vector3(p.x, 0, p.z));
    }
}
