using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Moves the caster, either to a fixed point or toward the target at FlySpeed.
/// </summary>
public class SkillPart_NormalMove : SkillPartBase
{
    private Vector3 tarPos;
    private float moveTime;
    private float delayTime;
    private bool useUnitTarget;
    /// <summary>
    /// Only the unit-target constructor sets this to true; the fixed-point one leaves it false, so
    /// no SkillEnd is broadcast.
    /// </summary>
    public bool endLogic;
    Tweener jumpTweener;
    bool sortFar;
    bool ended;
    public SkillPart_NormalMove(SkillGroupBase _belongGroup, SkillPartConditionBase condition,float _delay,bool sortFar) : base(_belongGroup, condition)
    {
        moveTime = 1;
        delayTime = _delay;
        useUnitTarget = true;
        jumpTweener = null;
        endLogic = true;
        this.sortFar = sortFar;
    }
    public SkillPart_NormalMove(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Vector3 v3target, float _movetime, float _delay) : base(_belongGroup, condition)
    {
        tarPos = v3target;
        moveTime = _movetime;
        delayTime = _delay;
        useUnitTarget = false;
        jumpTweener = null;
    }

    public override void Start()
    {
        ended = false;
        if (!useUnitTarget)
        {
            jumpTweener = tv.BelongUnit.transform.DOMove(tarPos, moveTime).OnComplete(() =>
            {
                End();
            }).SetEase(Ease.Linear).SetDelay(delayTime);
        }
        else
        {
            // The delay runs through a timer so the target position is read when the move starts,
            // not at Start.
            TimerSystem.Inst.AddTimer((int)(delayTime * 1000), () =>
            {
                if (ended) return;
                // sortFar is passed to GetSaveJumpPoint; the only other difference between the two
                // calls.
                if (sortFar)
                {
                    tarPos = CommonFunction.GetSaveJumpPoint(tv.TarUnit.transform.position, tv.BelongUnit.MonsterData.NavRadius, tv.BelongUnit.transform.position, 20, true);
                }
                else
                {
                    tarPos = CommonFunction.GetSaveJumpPoint(tv.TarUnit.transform.position, tv.BelongUnit.MonsterData.NavRadius, tv.BelongUnit.transform.position, 20, false);
                }

                // Duration scales with distance: 10 units at FlySpeed 5 takes 2 s.
                moveTime = Vector3.Distance(tv.BelongUnit.transform.position, tarPos) / tv.belongEntity.ConfigData.FlySpeed;
                // Reserves the landing spot for the whole move duration.
                CommonFunction.PutOneEmptyCollider(tarPos, tv.BelongUnit.MonsterData.NavRadius, moveTime);

                jumpTweener = tv.BelongUnit.transform.DOMove(tarPos, moveTime).OnComplete(() =>
                {
                    End();
                }).SetEase(Ease.Linear);
            });
        }
    }
    public override void Action()
    {
        if (tv.BelongUnit != null)
        {
            if (tv.BelongUnit.Dead || !tv.BelongUnit.CanDoAI)
            {
                // Ends the move each frame the caster is dead or lacks AI control.
                End();
            }
        }
    }
    public override void End()
    {
        base.End();
        ended = true;
        if (jumpTweener != null && jumpTweener.IsActive() && jumpTweener.IsPlaying())
        {
            jumpTweener.Kill();
            jumpTweener = null;
        }
        if (endLogic)
        {
            tv.Notify.broadcast(NotifyEvent.SkillEnd);
        }
    }
}
