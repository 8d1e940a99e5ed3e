using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.AI;
public class SkillPart_CreateFx : SkillPartBase
{
    public string fxName;
    public Vector3 fxOffsetPos;
    public float LiveTime;
    public float delayTime;
    public Vector3 goScale;
    public bool UseShotPoint;
    public bool needAddToPlayer;
    public bool needAddToPlayerShotPoint;
    public Vector3 tarPos;
    public bool needLogicFinish = true;
    public bool addMainGoFxGo = true;
    public bool useUnitDeltaTime = true;
    //创建的effect
    private GameObject effectGo;
    public GameObject EffectGo { get { return effectGo; } }

    public Quaternion defaultRotation = Quaternion.identity;

    private bool useTarPos;

    //是否开启
    public bool objActive = true;
    public bool deadBreak;



    /// <summary>
    /// Spawns one pooled effect, after delayTime if set. The effect is placed at the unit, at its
    /// shot point, or at tarPos. The part ends after LiveTime, which counts only once the delay is
    /// over.
    /// </summary>
    public SkillPart_CreateFx(SkillGroupBase _belongGroup, SkillPartConditionBase condition, bool _useTarPos = false) : base(_belongGroup, condition)
    {
        useTarPos = _useTarPos;
        effectGo = null;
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
            // The delay follows the unit's own time scale when there is a unit. LiveTime below
            // always uses Time.deltaTime.
            if (useUnitDeltaTime && tv.BelongUnit != null)
            {
                delayTime -= tv.BelongUnit.UnitDeltaTime;
            }
            else
            {
                delayTime -= Time.deltaTime;

            }
            if (delayTime <= 0)
            {
                delayTime = 0;
                Create();

            }
        }

        // The same frame that finishes the delay also starts taking LiveTime off. A LiveTime of 0
        // or less never ends the part from here.
        if (delayTime <= 0 && LiveTime > 0)
        {
            LiveTime -= Time.deltaTime;
            if (LiveTime <= 0)
            {
                LiveTime = 0;
                End();
            }
        }
    }

    public override void End()
    {
        base.End();
        //回收特效
        if (!addMainGoFxGo)
        {
            if (effectGo != null)
            {
                GamePool.Ins.RecycleGO(effectGo.name, effectGo.transform, false);
                effectGo = null;
            }
        }
        
        if (needLogicFinish)
            tv.Notify.broadcast(SkillSystemInfo.ENDALL);

        
    }

    private void Create()
    {
        // With deadBreak set, a dead owner ends the whole entity instead of spawning the effect.
        if(deadBreak&&tv!=null&& tv.BelongUnit != null)
        {
            if (tv.BelongUnit.Dead)
            {
                tv.belongEntity.EneityEnd();
                return;
            }
        }


        // With no owner unit, the spawn falls back to tarPos, since every unit-based position
        // below would need one.
        if (tv == null || tv.BelongUnit == null)
        {
            useTarPos = true;
        }

        effectGo = GamePool.Ins.GetGO(fxName, true, GamePool.PoolType.Prefab);
        effectGo.SetActive(objActive);
        if (addMainGoFxGo)
        {
            tv.FxGo = effectGo;
        }
        
        // Attaching to the shot point returns early and skips the GroundHeight and world offset
        // steps. fxOffsetPos is local to the shot point here.
        if (needAddToPlayerShotPoint)
        {
            effectGo.transform.SetParent(tv.BelongUnit.shotPoint);
            effectGo.transform.localPosition = fxOffsetPos;
            effectGo.transform.localScale = goScale;
            effectGo.transform.localRotation = defaultRotation;
            return;
        }

        //设置位置
        if (UseShotPoint)
        {
            effectGo.transform.position = useTarPos ? tarPos : tv.BelongUnit.shotPoint.position;
        }
        else
        {
            effectGo.transform.position = useTarPos ? tarPos : tv.BelongUnit.transform.position;
            // GroundHeight is added only on the unit-root path. Shot-point and tarPos spawns keep
            // their exact height, except that the tarPos path in this branch also gets it.
            effectGo.transform.position += new Vector3(0, GroundHeight, 0);
        }
        effectGo.transform.localScale = goScale;
        effectGo.transform.rotation = useTarPos ? defaultRotation : tv.BelongUnit.transform.rotation;

        if (needAddToPlayer && tv.BelongUnit != null)
        {
            effectGo.transform.SetParent(tv.BelongUnit.transform);
            // The position is reset to the parent origin first, so only fxOffsetPos remains.
            // Unit-relative spawns ignore the world position set above.
            effectGo.transform.localPosition = Vector3.zero;
            effectGo.transform.localPosition += fxOffsetPos;
        }
        else
        {
            effectGo.transform.position += fxOffsetPos;
        }
    }
}

/// <summary>
/// Spawns at the pose a previous flying part stored on the entity (InheritPos/InheritRotation) and
/// hands the effect to tv.FxGo. It is never recycled here.
/// </summary>
public class SkillPart_CreateFxInheritPos : SkillPartBase
{
    public string fxName;
    public Vector3 fxOffsetPos;
    public float LiveTime;
    public float delayTime;
    public Vector3 goScale;
    public bool UseShotPoint;
    public bool needAddToPlayer;
    public Vector3 tarPos;
    public bool needLogicFinish = true;
    private bool useTarPos;

    public SkillPart_CreateFxInheritPos(SkillGroupBase _belongGroup, SkillPartConditionBase condition, bool _useTarPos = false) : base(_belongGroup, condition)
    {
        useTarPos = _useTarPos;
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
            delayTime -= Time.deltaTime;
            if (delayTime <= 0)
            {
                delayTime = 0;
                Create();

            }
        }

        if (delayTime <= 0 && LiveTime > 0)
        {
            LiveTime -= Time.deltaTime;
            if (LiveTime <= 0)
            {
                LiveTime = 0;
                End();
            }
        }
    }

    public override void End()
    {
        base.End();

        if (needLogicFinish)
            tv.Notify.broadcast(SkillSystemInfo.ENDALL);


    }

    private void Create()
    {

        GameObject EffectGo = GamePool.Ins.GetGO(fxName, true, GamePool.PoolType.Prefab);

        tv.FxGo = EffectGo;
        //设置位置
        EffectGo.transform.localScale = goScale;
        EffectGo.transform.rotation = tv.belongEntity.InheritRotation;
        EffectGo.transform.position = tv.belongEntity.InheritPos;
        EffectGo.transform.position += fxOffsetPos;
    }


}


/// <summary>
/// A fire-and-forget effect. It is created on Start and recycled by a timer after LiveTime,
/// independent of this part's lifetime.
/// </summary>
public class SkillPart_CreateFxOutOfPart : SkillPartBase
{
    public string fxName;
    public Vector3 fxOffsetPos;
    public Vector3 targetPos;
    public float LiveTime;
    public Vector3 goScale;
    public bool UseShotPoint;
    public bool needAddToPlayer;
    public bool needLogicFinish;
    public bool UseTarPos;
    public GameObject effectGO;

    public Quaternion defaultRotation = Quaternion.identity;
    public bool lockRotation;

    public SkillPart_CreateFxOutOfPart(SkillGroupBase _belongGroup, SkillPartConditionBase condition) : base(_belongGroup, condition) {
    }

    public override void Start()
    {

        Create();
        
    }
    public override void Action()
    {

    }

    public override void End()
    {
        base.End();

    }

    private void Create()
    {
        effectGO = GamePool.Ins.GetGO(fxName, true, GamePool.PoolType.Prefab);



        //设置位置
        if (UseTarPos)
        {
            effectGO.transform.position = targetPos;
        }
        else if (UseShotPoint)
        {
            effectGO.transform.position = tv.BelongUnit.shotPoint.position;
        }
        else
        {
            effectGO.transform.position = tv.BelongUnit.transform.position + new Vector3(0, GroundHeight, 0);
        }
        effectGO.transform.localScale = goScale;
        if (tv.BelongUnit != null)
        {
            effectGO.transform.rotation = tv.BelongUnit.transform.rotation;
            // lockRotation records the facing at spawn into defaultRotation.
            if (lockRotation) {
                defaultRotation = effectGO.transform.rotation;
            }
        }
        else
        {
            effectGO.transform.rotation = defaultRotation;
        }

        if (needAddToPlayer)
        {
            effectGO.transform.SetParent(tv.BelongUnit.transform);
            effectGO.transform.localPosition += fxOffsetPos;
        }
        else
        {
            effectGO.transform.position += fxOffsetPos;

        }

        // LiveTime is in seconds and the timer takes milliseconds, so 1.5 becomes 1500.
        TimerSystem.Inst.AddTimer((int)(LiveTime * 1000), () => {
            if (effectGO != null)
            {
                GamePool.Ins.RecycleGO(effectGO.name, effectGO.transform, false);
                effectGO = null;
            }
        }, false);

    }
}


public class SkillPart_CreateFxTargetPos : SkillPartBase
{
    public string fxName;
    public Vector3 fxOffsetPos;
    public float LiveTime;
    public float delayTime;
    public Vector3 goScale;
    public bool needAddToPlayer;
    public Vector3 tarPos;
    public bool needLogicFinish = true;

    public SkillPart_CreateFxTargetPos(SkillGroupBase _belongGroup, SkillPartConditionBase condition) : base(_belongGroup, condition)
    {
    }
    public override void Start()
    {
        // The target position is sampled at Start, so a delayed spawn appears where the target
        // stood when the part began.
        tarPos = tv.TarUnit.transform.position;
        
        if (delayTime <= 0)
        {
            Create();
        }
    }


    public override void Action()
    {
        if (delayTime > 0)
        {
            delayTime -= Time.deltaTime;
            if (delayTime <= 0)
            {
                delayTime = 0;
                Create();

            }
        }

        if (delayTime <= 0 && LiveTime > 0)
        {
            LiveTime -= Time.deltaTime;
            if (LiveTime <= 0)
            {
                LiveTime = 0;
                End();
            }
        }
    }

    public override void End()
    {
        base.End();

        if (needLogicFinish)
            tv.Notify.broadcast(SkillSystemInfo.ENDALL);


    }

    private void Create()
    {
        GameObject EffectGo = GamePool.Ins.GetGO(fxName, true, GamePool.PoolType.Prefab);

        tv.FxGo = EffectGo;
        if (needAddToPlayer)
        {
            // Parenting happens before the world position is set, so the effect ends at tarPos
            // plus the offset, then follows the target.
            EffectGo.transform.SetParent(tv.TarUnit.transform);
        }


        //设置位置
        EffectGo.transform.localScale = goScale;
        EffectGo.transform.rotation = tv.belongEntity.InheritRotation;
        EffectGo.transform.position = tarPos;
        EffectGo.transform.position += fxOffsetPos;

    }
}


/// <summary>
/// Hides (or shows, with _isdisable false) the first child with the given tag at Start and restores
/// it on End. A disableTime of 0 or less never restores it from here.
/// </summary>
public class SkillPart_DisableBodyWithTag : SkillPartBase
{
    private string TagName;
    private float disableTime;
    private bool isDisable;
    public SkillPart_DisableBodyWithTag(SkillGroupBase _belongGroup, SkillPartConditionBase condition, string _tagName, float _disableTime, bool _isdisable = true) : base(_belongGroup, condition)
    {
        TagName = _tagName;
        disableTime = _disableTime;
        isDisable = _isdisable;
    }

    public override void Start()
    {
        Enable(!isDisable);
    }

    public override void Action()
    {
        if (disableTime > 0)
        {
            disableTime -= Time.deltaTime;
            if (disableTime <= 0)
            {
                End();
            }
        }
    }

    public override void End()
    {
        Enable(isDisable);
    }

    private void Enable(bool _enable)
    {
        Transform child = CommonFunction.FindTransformInAllChildWithTag(tv.BelongUnit.transform, TagName);
        if (child != null)
        {
            child.gameObject.SetActive(_enable);
        }
    }

}


public class SkillPart_DoJump : SkillPartBase
{
    private float tweenerTime;
    private Vector3 tarPos;
    private Sequence sequenceJump;
    //跳跃高度
    private float jumpHeight;
    private bool EndAll;
    public SkillPart_DoJump(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Vector3 _tar, float _time, float _jumpHeight, bool _endAll = false) : base(_belongGroup, condition)
    {
        tweenerTime = _time;
        tarPos = _tar;
        jumpHeight = _jumpHeight;
        EndAll = _endAll;
        sequenceJump = null;
    }

    public override void Start()
    {

    }

    public override void Action()
    {
        if (tv.FxGo != null && sequenceJump == null)
        {
            // The jumpHeight field is not used. The jump power is fixed at 2 with one bounce.
            sequenceJump = tv.FxGo.transform.DOJump(tarPos, 2, 1, tweenerTime).OnComplete(() =>
            {
                End();
            });

        }
    }



    public override void End()
    {
        base.End();

        if (sequenceJump != null)
        {
            
            if (sequenceJump.IsActive() && sequenceJump.IsPlaying())
            {
                sequenceJump.Kill();
                sequenceJump = null;
            }

        }

        if (EndAll)
            tv.Notify.broadcast(SkillSystemInfo.ENDALL);
    }
}


public class SkillPart_DoUnitJump : SkillPartBase
{
    private float tweenerTime;
    private Vector3 tarPos;
    private Sequence sequenceJump;
    //跳跃高度
    private float jumpHeight;
    private bool EndAll;
    public SkillPart_DoUnitJump(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Vector3 _tar, float _time, float _jumpHeight, bool _endAll = false) : base(_belongGroup, condition)
    {
        tweenerTime = _time;
        tarPos = _tar;
        jumpHeight = _jumpHeight;
        EndAll = _endAll;
        sequenceJump = null;
    }

    public override void Start()
    {

    }

    public override void Action()
    {
        if (tv.BelongUnit != null && sequenceJump == null)
        {
            sequenceJump = tv.BelongUnit.transform.DOJump(tarPos, 2, 1, tweenerTime).OnComplete(() =>
            {
                End();
            }); ;

        }
    }



    public override void End()
    {
        base.End();

        if (sequenceJump != null)
        {
            
            if (sequenceJump.IsActive() && sequenceJump.IsPlaying())
            {
                sequenceJump.Kill();
                sequenceJump = null;
            }

        }

        if (EndAll)
            tv.Notify.broadcast(SkillSystemInfo.ENDALL);
    }
}


public class SkillPart_EndAttackWithTime : SkillPartBase
{
    private float endTime;
    private bool endAll;
    public SkillPart_EndAttackWithTime(SkillGroupBase _belongGroup, SkillPartConditionBase condition, float _endtime, bool needEndAll = false) : base(_belongGroup, condition)
    {
        endTime = _endtime;
        endAll = needEndAll;
    }

    public override void Start()
    {
        if (endTime <= 0)
        {

            End();

        }
    }

    public override void Action()
    {
        // While the unit cannot act, the end timer pauses.
        if (tv.BelongUnit != null && !tv.BelongUnit.CanDoAI)
        {
            return;
        }
        if (endTime > 0)
        {
            if (tv.BelongUnit != null)
            {
                endTime -= tv.BelongUnit.UnitDeltaTime;
            }
            else
            {
                endTime -= Time.deltaTime;
            }
            
            if (endTime <= 0)
            {
                endTime = 0;
                End();

            }
        }
    }

    public override void End()
    {
        base.End();
        // ENDATK always fires. ENDALL fires only when requested.
        tv.Notify.broadcast(SkillSystemInfo.ENDATK);
        if (endAll)
            tv.Notify.broadcast(SkillSystemInfo.ENDALL);
    }

}

public class SkillPart_FadeMaterial : SkillPartBase
{
    private bool getColor = false;

    private Color originalColor;
    MeshRenderer mainMaterial;
    string ColorName;
    Tweener mainTweener;
    private float tweenerTime;
    private float delayTime;
    public bool EndAll;
    public bool fadeParticle = false;
    public Color originalParticleColor;
    public string fadeParticleColorName = "_TintColor";
    public SkillPart_FadeMaterial(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Color startColor, float castTime, float _delayTime = 0, string colorName = "") : base(_belongGroup, condition)
    {
        ColorName = colorName;
        originalColor = startColor;
        tweenerTime = castTime;
        delayTime = _delayTime;

    }

    public override void Start()
    {

    }

    public override void Action()
    {


        if (tv.FxGo != null && getColor == false)
        {
            getColor = true;
            mainMaterial = tv.FxGo.GetComponentInChildren<MeshRenderer>();

            // With a property name, the fade takes a fixed 0.5 s and tweenerTime is ignored.
            // Without one, it tweens the main material color over tweenerTime.
            if (ColorName.Length > 0)
            {
                Color tweenerColor = new Color(originalColor.r, originalColor.g, originalColor.b, originalColor.a);
                mainTweener = DOTween.To(() => tweenerColor, x => tweenerColor = x, new Color(originalColor.r, originalColor.g, originalColor.b, 0), 0.5f).OnUpdate(() =>
                {
                    mainMaterial.material.SetColor(ColorName, tweenerColor);
                }).SetDelay(delayTime).OnComplete(() =>
                {
                    End();
                });
            }
            else
            {
                mainMaterial.material.color = originalColor;
                Color finalColor = new Color(originalColor.r, originalColor.g, originalColor.b, 0);
                mainTweener = mainMaterial.material.DOColor(finalColor, tweenerTime).SetDelay(delayTime).OnComplete(() =>
                {
                    End();
                });
            }

            if (fadeParticle)
            {
                ParticleSystem[] particles = tv.FxGo.GetComponentsInChildren<ParticleSystem>();
                // Particles stop looping once the delay has passed. They finish their current
                // cycle instead of vanishing with the fade.
                TimerSystem.Inst.AddTimer((int)(delayTime * 1000), () =>
                 {
                     for (int i = 0; i < particles.Length; i++)
                     {
                         particles[i].loop = false;
                     }
                 }, false);
            }
        }
    }



    public override void End()
    {
        base.End();

        if (EndAll)
            tv.Notify.broadcast(SkillSystemInfo.ENDALL);

    }
}


public class SkillPart_FlyFollow : SkillPartBase
{
    //飞行速度
    private float Speed;
    private float tweenerTime;
    public Vector3 tarPos;// 目标位置
    private FlyMode flyMode;
    private bool OnceTick;
    Sequence flyTweenerQ;
    Tweener flyTweener;

    public Quaternion tarQua;//目标朝向

    public float jumpPower = 3;
    public float jumpTime = 0.5f;
    public bool useGroupTarget = true;

    public float flyDistance = 1;
    public bool needLogicEnd = true;
    public Ease tweenerEase = Ease.Linear;

    public SkillPart_FlyFollow(SkillGroupBase _belongGroup, SkillPartConditionBase condition, FlyMode mode, float speed) : base(_belongGroup, condition)
    {
        Speed = speed;
        flyMode = mode;
        flyTweenerQ = null;
        flyTweener = null;
    }

    public SkillPart_FlyFollow(SkillGroupBase _belongGroup, SkillPartConditionBase condition, FlyMode mode, float speed, float distance, Quaternion quaternion) : base(_belongGroup, condition)
    {
        flyDistance = distance;
        tarQua = quaternion;
        Speed = speed;
        flyMode = mode;
        flyTweenerQ = null;
        flyTweener = null;
    }

    public SkillPart_FlyFollow(SkillGroupBase _belongGroup, SkillPartConditionBase condition, FlyMode mode, Vector3 _pos, float _tweenerTime) : base(_belongGroup, condition)
    {
        tweenerTime = _tweenerTime;
        tarPos = _pos;
        flyMode = mode;
        flyTweenerQ = null;
        flyTweener = null;

    }

    public override void Action()
    {
        if (tv.FxGo != null)
        {


            switch (flyMode)
            {
                case FlyMode.FollowTarget:
                    Follow();
                    break;
                case FlyMode.Line:

                    // Aims only on the first tick. After that the line flight goes straight even
                    // if the target moves.
                    if (!OnceTick)
                    {
                        if (tv.TarUnit != null && !tv.TarUnit.Dead)
                        {
                            // Aim with the target's Y replaced by nothing of the effect's own. The
                            // vector keeps the target height, but X and Z come from the effect, so
                            // a dead or missing target leaves the spawn rotation as it was.
                            Vector3 vec = tv.TarUnit.transform.position - new Vector3(tv.FxGo.transform.position.x, tv.TarUnit.transform.position.y, tv.FxGo.transform.position.z);
                            tv.FxGo.transform.rotation = Quaternion.LookRotation(vec);
                        }

                        OnceTick = true;
                    }
                    
                    tv.FxGo.transform.Translate(new Vector3(0, 0, Speed * Time.deltaTime));
                    if (tv.belongEntity != null)
                    {
                        // Each frame the last position and rotation are stored on the entity, so a
                        // later part such as SkillPart_CreateFxInheritPos can spawn where this
                        // flight is.
                        tv.belongEntity.InheritPos = tv.FxGo.transform.position;
                        tv.belongEntity.InheritRotation = tv.FxGo.transform.rotation;
                    }

                    break;
                case FlyMode.FollowTargetCallBack:
                    Follow(() =>
                    {

                        if (tv.belongEntity != null)
                        {
                            tv.belongEntity.InheritPos = tv.FxGo.transform.position;
                            tv.belongEntity.InheritRotation = tv.FxGo.transform.rotation;
                        }

                    });
                    break;
                case FlyMode.JumpFly:



                    if (flyTweenerQ == null)
                    {
                        if (tv.BelongUnit != null)
                        {
                            // Stores the landing point and facing before the jump starts. A later
                            // part that inherits the position sees the target, not the mid-air
                            // pose. tv.belongEntity is used without a null check here.
                            tv.belongEntity.InheritPos = useGroupTarget ? tv.TargetPos : tarPos;
                            tv.belongEntity.InheritRotation = Quaternion.LookRotation((useGroupTarget ? tv.TargetPos : tarPos) - tv.BelongUnit.transform.position);

                        }


                        // With useGroupTarget false, tarPos must have been set, because the
                        // speed-based constructors leave it at the origin.
                        Vector3 tarP = useGroupTarget ? tv.TargetPos : tarPos;

                        //使用DoTween实现子弹飞行效果
                        flyTweenerQ = tv.FxGo.transform.DOJump(tarP, jumpPower, 1, jumpTime).OnComplete(() =>
                        {
                            End();
                        })
                           .SetEase(tweenerEase);

                    }
                    break;

                case FlyMode.PingPongFly:

                    if (flyTweener == null)
                    {
                        // The start point is captured before the tween so the return leg comes
                        // back to where the effect was spawned.
                        Vector3 firstPos = tv.FxGo.transform.position;


                        //使用DoTween实现子弹飞行效果
                        flyTweener = tv.FxGo.transform.DOMove(tarPos, tweenerTime).OnComplete(() =>
                              {
                                  // The return leg is stored in flyTweener in place of the
                                  // outbound tween, so End() on this part can kill it.
                                  flyTweener = tv.FxGo.transform.DOMove(firstPos, tweenerTime).OnComplete(() =>
                                  {
                                      End();
                                  })
                                      .SetEase(Ease.InQuad);
                              })
                           .SetEase(Ease.Linear);

                    }
                    break;
                case FlyMode.AngleFly:
                {
                        if (!OnceTick)
                        {
                            // On the first tick the effect is placed at the inherited pose, and
                            // the tarQua offset is applied on top of it. This lets several parts
                            // fan out from one point at different angles.
                            tv.FxGo.transform.position = tv.belongEntity.InheritPos;
                            tv.FxGo.transform.rotation = tv.belongEntity.InheritRotation;
                        // Pooled effects may have been spawned inactive (objActive false). This
                        // shows it at the moment it starts flying.
                        if (!tv.FxGo.activeSelf) tv.FxGo.SetActive(true);
                            tv.FxGo.transform.rotation *= tarQua;
                            OnceTick = true;
                        }

                        // The check comes before the move, so the flight ends one tick after the
                        // distance budget is used up. The last step may overshoot by up to one
                        // frame's movement.
                        if (flyDistance <= 0)
                        {
                            End();
                            return;
                        }

                        float moveDis = Speed * Time.deltaTime;

                        flyDistance -= moveDis;

                        tv.FxGo.transform.Translate(new Vector3(0, 0, moveDis));
                    }
                    break;


                default:
                    break;
            }
        }
    }

    //追随某个目标
    private void Follow(Callback callBack = null)
    {
        // Looking at a point at the effect's own height keeps the flight level, so only Translate
        // along local Z moves it.
        tv.FxGo.transform.LookAt(new Vector3(tv.TargetPos.x, tv.FxGo.transform.position.y, tv.TargetPos.z));
        // Arrival test in the XZ plane only, against the distance one frame covers. At Speed 10
        // and 0.02 s per frame the step is 0.2, so the effect stops once within 0.2 units instead
        // of overshooting.
        if (Vector2.Distance(CommonFunction.positionXZ(tv.FxGo.transform), new Vector2(tv.TargetPos.x, tv.TargetPos.z)) > Speed * Time.deltaTime)
        {
            tv.FxGo.transform.Translate(new Vector3(0, 0, Speed * Time.deltaTime));
        }
        else
        {
            // The callback runs before End() so InheritPos and InheritRotation hold the arrival
            // pose when End broadcasts ENDALL.
            if (callBack != null)
                callBack();
            End();
        }
    }

    public override void Start()
    {
    }

    public override void End()
    {
        base.End();

        // Tweens are killed only while still playing. A completed tween has already called End()
        // through OnComplete.
        if (flyTweenerQ != null)
        {
            if (flyTweenerQ.IsActive() && flyTweenerQ.IsPlaying())
            {
                flyTweenerQ.Kill();
            }

        }
        if (flyTweener != null)
        {
            if (flyTweener.IsActive() && flyTweener.IsPlaying())
            {
                flyTweener.Kill();
            }

        }

        // With needLogicEnd set, any end (arrival, distance used up or external) finishes the
        // whole skill.
        if(needLogicEnd)
            tv.Notify.broadcast(SkillSystemInfo.ENDALL);
    }
}
