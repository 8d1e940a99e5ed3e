using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Jump part: leaps toward the target after a 0.7 s delay, taking 0.8 s to land.
/// </summary>
public class SkillPart_KingMove : SkillPartBase
{
    private Vector3 tarPos;
    bool isUnitTarget;
    Tweener jumpTweener;

    public SkillPart_KingMove(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Vector3 v3target, bool _isUnitTarget = true) : base(_belongGroup, condition)
    {
        tarPos = v3target;
        isUnitTarget = _isUnitTarget;
    }
    public override void Start()
    {
        if (isUnitTarget)
        {
            if (tv.TarUnit != null && !tv.TarUnit.Dead && tv.BelongUnit != null && !tv.BelongUnit.Dead)
            {
                Vector3 tmpnowPos = tv.BelongUnit.transform.position;
                Vector3 tmptarPos = tv.TarUnit.transform.position;

                // A safe landing point near the target, clear of its nav radius, replaces the
                // constructor position.
                tarPos = CommonFunction.GetSaveJumpPoint(tmptarPos, tv.BelongUnit.MonsterData.NavRadius, tmpnowPos,20, false);
                // Reserves the landing spot for 1 s so other units do not stand there.
                CommonFunction.PutOneEmptyCollider(tarPos, tv.BelongUnit.MonsterData.NavRadius, 1f);
            }
            else
            {
                Debug.LogWarning("跳跃技能无目标，请检查！");
                // With no valid target the caster jumps in place.
                tarPos = tv.BelongUnit.transform.position;
                
                
            }
        }
        jumpTweener = tv.BelongUnit.transform.DOMove(tarPos, 0.8f).OnComplete(() => 
        {
            End();
        }).SetEase(Ease.OutQuad).SetDelay(0.7f);
        
    }
    public override void Action()
    {
        if (tv.BelongUnit != null)
        {
            // If the caster dies or loses AI control mid-jump, the tween is killed and the whole
            // entity ended.
            if (tv.BelongUnit.Dead || !tv.BelongUnit.CanDoAI)
            {
                if (jumpTweener != null && jumpTweener.IsActive() && jumpTweener.IsPlaying())
                {
                    jumpTweener.Kill();
                    jumpTweener = null;

                    // Called only when a playing tween was killed, so the entity is ended once.
                    tv.belongEntity.EneityEnd();
                }
            }
        }
    }
    public override void End()
    {
        if (jumpTweener != null && jumpTweener.IsActive() && jumpTweener.IsPlaying())
        {
            jumpTweener.Kill();
            jumpTweener = null;
        }
    }
}
