using System;
using UnityEngine;

public class SkillPart_ChooseTarget : SkillPartBase
{
    public float _range;
    public Vector3 _centerPoint;
    public bool CanRepeat = false;
    public SkillPart_ChooseTarget(SkillGroupBase _belongGroup, SkillPartConditionBase condition)
        : base(_belongGroup, condition)
    {

    }
    public override void Action()
    {
    }
    /// <summary>
    /// Picks the nearest player unit in range from the entity's target list. If none is found, the
    /// part ends and the group is told with 1.
    /// </summary>
    public override void Start()
    {
        Unit u = RoomDataManager.Ins.GetNearlyUnits(UnitType.Player, _centerPoint, _range, tv.belongEntity.tarUnitList);
        if (u != null)
        {
            tv.SetTarget(u);
            tv.belongEntity.AddTargetUnit(u, CanRepeat);
        }
        else
        {
            End();
            tv.Notify.broadcast(1);
        }
    }
}
