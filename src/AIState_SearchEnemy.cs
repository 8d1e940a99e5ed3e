using UnityEngine;
using Pathfinding;

/// <summary>
/// Chases the nearest enemy, retargeting every 0.2 s, and steers off walls when the unit stops
/// moving.
/// </summary>
public class AIState_SearchEnemy : AIState_Base
{

    public const StateID AIID = StateID.SearchEnemy;
    float TimeCouter = 0;

    float unFindTime = 0;//战斗单位卡住说明有墙 根据法向量选择一个方向绕过墙壁
    int unMoveCount = 0;
    Vector3 lastPos = Vector3.zero;

    public AIState_SearchEnemy(AISystem fsm) : base(fsm)
    {
        this.stateID = StateID.SearchEnemy;
    }
    public override void OnUpdate(Unit unit)
    {
        unit.SkillComponent.unAttackAndWalkTime += unit.UnitDeltaTime;

        // After a wall detour, target updates pause for 0.5 s so the detour destination is not
        // overwritten at once.
        if (unFindTime > 0)
        {
            unFindTime -= Time.deltaTime;
            return;
        }
        if (unit.currentTarget == null || unit.currentTarget.Dead)
        {
            Find(unit);
        }


        TimeCouter += Time.deltaTime;
        if (TimeCouter >= 0.2f)//0.2秒找一次目标
        {
            TimeCouter -= 0.2f;
            // Under 0.1 m moved in 0.2 s counts as stuck; two stuck checks in a row (about 0.4 s)
            // trigger a detour.
            if (Vector3.Distance(lastPos, unit.transform.position) < 0.1f)
            {
                unMoveCount += 1;
                if (unMoveCount >= 2)
                {
                    RaycastHit hit;
                    // Ray from 1 m up, 1 m ahead: a wall straight ahead means back off along the
                    // facing.
                    if (Physics.Raycast(unit.transform.position + new Vector3(0, 1, 0), unit.transform.forward, out hit, 1f, LayerMask.GetMask(FightConstData.WallLayerName)))
                    {
                        unit.SetDestination(unit.transform.position - unit.transform.forward * unit.MonsterData.NavSpeed * 2);
                    }
                    else
                    {
                        // Otherwise sidestep left or right by twice NavSpeed, taking the side
                        // nearer the target; with no live target both distances are 0 and pointA
                        // is used.
                        Vector3 pointA = unit.transform.position + unit.transform.right * unit.MonsterData.NavSpeed * 2;
                        Vector3 pointB = unit.transform.position - unit.transform.right * unit.MonsterData.NavSpeed * 2;
                        float distanceA = 0;
                        float distanceB = 0;
                        if (unit.currentTarget != null && !unit.currentTarget.Dead)
                        {
                            distanceA = Vector3.Distance(pointA, unit.currentTarget.transform.position);
                            distanceB = Vector3.Distance(pointB, unit.currentTarget.transform.position);
                        }
                        unit.SetDestination(distanceB < distanceA ? pointB : pointA);
                    }
                    // unMoveCount is not reset, so if still stuck after the pause the next check
                    // detours again.
                    unFindTime = 0.5f;
                    return;
                }
                else
                {
                    lastPos = unit.transform.position;
                }
            }
            else
            {
                unMoveCount = 0;
                lastPos = unit.transform.position;
            }
            Find(unit);
        }

    }

    public override void OnExit(Unit unit)
    {
        base.OnExit(unit);
        unit.SkillComponent.unAttackAndWalkTime = 0;
        unit.agent.isStopped = true;
        unit.SetBool(AnimationHash.Move, false);
    }

    public override void OnEnter(Unit unit)
    {
        base.OnEnter(unit);
        unit.SkillComponent.unAttackAndWalkTime = 0;
        unit.agent.isStopped = false;
        unit.SetBool(AnimationHash.Move, true);

    }

    void Find(Unit unit)
    {
        unit.currentTarget = FightTools.FindCurrentTarget(unit.UnitType, unit.transform.position, 100000000);
        if (unit.currentTarget != null && !unit.currentTarget.Dead)
        {
            unit.SetDestination(unit.currentTarget.transform.position);
        }
    }
}
