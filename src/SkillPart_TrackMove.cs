using UnityEngine;

/// <summary>
/// Skill part that moves the owning unit straight toward a target on the XZ plane each frame,
/// switching to a new target when the current one dies.
/// </summary>
public class SkillPart_TrackMove : SkillPartBase
{

    protected Unit targetUnit;
    protected float speedAdd = 2;
    public SkillPart_TrackMove(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Unit _targetU) : base(_belongGroup, condition)
    {
        targetUnit = _targetU;
    }

    public override void Start()
    {
    }
    public override void Action()
    {
        // A dead target is replaced by the nearest valid one inside a very large radius; if none
        // exists the whole skill is told to finish.
        if (targetUnit != null && targetUnit.Dead)
        {
            targetUnit = FightTools.FindCurrentTarget(tv.BelongUnit.UnitType, tv.BelongUnit.transform.position, 100000000);
            if (targetUnit == null)
            {
                tv.Notify.broadcast(SkillEvent.SkillFinish);
                return;
            }
        }
        DoRotate();
        tv.BelongUnit.transform.position += GetDirV3();
    }
    public override void End()
    {
        base.End();
    }
    private Vector3 GetDesV3()
    {
        return targetUnit.transform.position;
    }
    private Vector3 GetDirV3()
    {
        Vector2 dirv2 = (targetUnit.PosV2 - tv.BelongUnit.PosV2).normalized;
        // The step is FlySpeed multiplied by the owner's scaled frame time, so the speed is in
        // units per second.
        return new Vector3(dirv2.x, 0, dirv2.y) * tv.skillConfigData.FlySpeed * tv.BelongUnit.UnitDeltaTime;
    }

    private void DoRotate()
    {
        Vector3 thisPT = tv.BelongUnit.transform.position;
        Vector3 tarRPT = targetUnit.transform.position;
        // Y is flattened so the unit only turns around the vertical axis.
        tv.BelongUnit.transform.rotation = Quaternion.LookRotation(new Vector3(tarRPT.x, 0, tarRPT.z) - new Vector3(thisPT.x, 0, thisPT.z));
    }
}
