using UnityEngine;
using System;

/// <summary>
/// Chain beam: links the last hit unit to the nearest new target within 8 units and stretches the
/// effect between them.
/// </summary>
public class SkillPart_LinkEffectBetweenTwoUnit : SkillPartBase
{
    private Unit nowUnit;
    private Unit targetUnit;
    private float delayTime;
    private float liveTime;
    public string fxName;

    GameObject effectGO;

    Vector3 lastPosV3_NowUnit;
    Vector3 lastPosV3_TarUnit;
    public SkillPart_LinkEffectBetweenTwoUnit(SkillGroupBase _belongGroup, SkillPartConditionBase condition, string fx, float live, float delayT) : base(_belongGroup, condition)
    {
        delayTime = delayT;
        fxName = fx;
        liveTime = live;
    }
    public override void Start()
    {
        if (delayTime <= 0)
        {
            Create();
        }
    }
    public override void Action()
    {
        if (delayTime > 0)
        {
            // Counts the delay down, then creates the beam once.
            delayTime -= Time.deltaTime;
            if (delayTime <= 0)
            {
                Create();
            }
        }
        if(effectGO!=null)
        {
            // A liveTime of 0 or below keeps the beam until ended elsewhere.
            if (liveTime > 0)
            {
                liveTime -= Time.deltaTime;
                if (liveTime <= 0)
                {
                    End();
                    return;
                }
            }
            AdjustLength();
        }
    }
    public override void End()
    {
        base.End();
        if (effectGO != null)
        {
            // Recycling waits 400 ms so the effect can fade out.
            TimerSystem.Inst.AddTimer(400, () => {
                GamePool.Ins.RecycleGO(effectGO.name, effectGO.transform);
            });
        }

        // Broadcasts SkillEnd even when no target was found.
        tv.Notify.broadcast(NotifyEvent.SkillEnd);
    }
    private void Create()
    {
        // The chain continues from the last unit in the target list, which must not be empty.
        nowUnit =tv.belongEntity.tarUnitList[tv.belongEntity.tarUnitList.Count-1];

        // The current target list is passed so units already hit are not picked again.
        targetUnit = RoomDataManager.Ins.GetNearlyUnits(tv.BelongUnit.UnitType, nowUnit.transform.position, 8, tv.belongEntity.tarUnitList);
        if (targetUnit == null)
        {
            Debug.Log("没找到目标");
            End();
            return;
        }
        Debug.Log("找到目标"+ targetUnit.name);
        tv.SetTarget(targetUnit);
        // Adding the new unit lets the next link start from it.
        tv.belongEntity.AddTargetUnit(targetUnit);

        lastPosV3_NowUnit = nowUnit.liveCenterPosition;
        lastPosV3_TarUnit = targetUnit.liveCenterPosition;

        effectGO = GamePool.Ins.GetGO(fxName);
       

        AdjustLength();
    }
    void AdjustLength()
    {
        if(nowUnit!=null &&!nowUnit.Dead)
        {
            // Once a unit dies its last known position is kept, so the beam stays put.
            lastPosV3_NowUnit = nowUnit.centerPointOfModel.position;
        }
        effectGO.transform.position = lastPosV3_NowUnit;
        if (targetUnit != null)
        {
            if(!targetUnit.Dead)
                lastPosV3_TarUnit = targetUnit.centerPointOfModel.position;
            effectGO.transform.rotation = Quaternion.LookRotation(lastPosV3_TarUnit - lastPosV3_NowUnit);
            float _dis = Vector3.Distance(effectGO.transform.position, lastPosV3_TarUnit);
            // The effect is stretched along z to the distance: a target 5 units away gives scale
            // (1, 1, 5).
            effectGO.transform.localScale = new Vector3(1, 1, _dis);
        }
        
        
    }

}
