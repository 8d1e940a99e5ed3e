using System;
using DG.Tweening;
using UnityEngine;

/// <summary>		
/// 箭矢跳到坐标
/// </summary>	
public class SkillPart_ArrowJumpShot : SkillPartBase
{
    private float tweenerTime = 1f;
    private Vector3 tarPos;
    private Sequence jumpTweener;
    private float jumpHeight = 1f;
    private Vector3 lastPos;
    private bool inJumping = false;
    public SkillPart_ArrowJumpShot(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Vector3 v3target, float _tweenerTime, float _jumpHeight = 10)
        : base(_belongGroup, condition)
    {
        tarPos = v3target;
        tweenerTime = _tweenerTime;
        jumpHeight = _jumpHeight;
    }
    public override void Start()
    {
    }

    public override void Action()
    {
        // inJumping makes sure the tween starts only once.
        if (tv.FxGo != null && !inJumping) 
        {
            inJumping = true;
            // Detached first so moving the caster does not drag the arrow during its flight.
            tv.FxGo.transform.SetParent(null);
            lastPos = tv.FxGo.transform.position;
            jumpTweener
            = tv.FxGo.transform.DOJump(tarPos, jumpHeight, 1, tweenerTime, false).OnComplete(() =>
          {
              End();
              Shake();
          }
                ).OnUpdate(() =>
                {
                    // The arrow faces along its motion from the last frame to the current one.
                    tv.FxGo.transform.rotation = Quaternion.LookRotation(tv.FxGo.transform.position - lastPos);
                    lastPos = tv.FxGo.transform.position;
                }).SetEase(Ease.Linear);
        }
    }

    public override void End()
    {
        if (jumpTweener != null)
        {
            if (jumpTweener.IsActive())
            {
                if (jumpTweener.IsPlaying())
                {
                    jumpTweener.Kill();
                    jumpTweener = null;
                }
            }
        }
    }
    private void Shake()
    {
        // Lands with a random tilt of 80 to 100 degrees and a random spin, so it looks stuck into
        // the ground.
        tv.FxGo.transform.rotation = Quaternion.Euler(UnityEngine.Random.Range(80, 100), 0, UnityEngine.Random.Range(0, 360));
        tv.FxGo.transform.DOPunchRotation(new Vector3(7, 0f, 0), 0.3f, 20, 5f);
    }
}
