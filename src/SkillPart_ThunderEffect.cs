using UnityEngine;

/// <summary>
/// Skill part that stretches a beam effect from a shot point to a target every frame, with optional
/// head and hit-point effects, for a limited live time.
/// </summary>
public class SkillPart_ThunderEffect : SkillPartBase
{
    Unit targetUnit;
    float delayTime;
    float liveTime;
    public float delayDestroyTime;
    public string fxName;
    GameObject effectGO;
    Vector3 lastPosV3;

    public string headEffectName = "";
    public string hitPointEffectName = "";

    /// <summary>
    /// When set, the beam object is also exposed to the skill group through tv.FxGo.
    /// </summary>
    public bool addToMainGo;

    public GameObject headEffectGo;
    public GameObject hitPointEffectGo;
    Transform shotPoint;
    public SkillPart_ThunderEffect(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Unit tarU, Transform shotPoint, string fx, float live, float delayT) : base(_belongGroup, condition)
    {
        targetUnit = tarU;
        delayTime = delayT;
        fxName = fx;
        liveTime = live;
        this.shotPoint = shotPoint;
    }

    public override void Start()
    {
        if (delayTime <= 0) Create();
    }
    public override void Action()
    {
        if (delayTime > 0)
        {
            delayTime -= tv.BelongUnit.UnitDeltaTime;
            if (delayTime <= 0)
            {
                Create();
            }
        }
        // A liveTime of zero or less never counts down, so the beam lasts until the owner or
        // target is lost or End is called elsewhere.
        if (effectGO != null)
        {
            if (liveTime > 0)
            {
                // Falls back to unscaled frame time when the owner reference is gone.
                if (tv.BelongUnit != null)
                {
                    liveTime -= tv.BelongUnit.UnitDeltaTime;
                }
                else
                {
                    liveTime -= Time.deltaTime;
                }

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
            // Each effect is recycled at once, or after delayDestroyTime seconds converted to
            // milliseconds, for example 0.4 gives 400.
            if (delayDestroyTime <= 0)
            {
                GamePool.Ins.RecycleGO(effectGO.name, effectGO.transform);
            }
            else
            {
                TimerSystem.Inst.AddTimer((int)(delayDestroyTime * 1000), new Callback(() =>
                {
                    GamePool.Ins.RecycleGO(effectGO.name, effectGO.transform);
                }), false);
            }
        }
        if (headEffectGo != null)
        {
            if (delayDestroyTime <= 0)
            {
                GamePool.Ins.RecycleGO(headEffectGo.name, headEffectGo.transform);
            }
            else
            {
                TimerSystem.Inst.AddTimer((int)(delayDestroyTime * 1000), new Callback(() =>
                {
                    GamePool.Ins.RecycleGO(headEffectGo.name, headEffectGo.transform);
                }), false);
            }
        }

        if (hitPointEffectGo != null)
        {
            if (delayDestroyTime <= 0)
            {
                GamePool.Ins.RecycleGO(hitPointEffectGo.name, hitPointEffectGo.transform);
            }
            else
            {
                TimerSystem.Inst.AddTimer((int)(delayDestroyTime * 1000), new Callback(() =>
                {
                    GamePool.Ins.RecycleGO(hitPointEffectGo.name, hitPointEffectGo.transform);
                }), false);
            }
        }
    }

    void Create()
    {
        // A target that is missing or dead at creation time ends the part without spawning any
        // effect.
        if (targetUnit == null || targetUnit.Dead)
        {
            End();
            return;
        }
        effectGO = GamePool.Ins.GetGO(fxName, true, GamePool.PoolType.Prefab);
        effectGO.transform.position = shotPoint.position;

        if (headEffectName.Length > 0)
        {
            headEffectGo = GamePool.Ins.GetGO(headEffectName, true, GamePool.PoolType.Prefab);
            headEffectGo.transform.localScale = Vector3.one;
        }

        if (hitPointEffectName.Length > 0)
        {
            hitPointEffectGo = GamePool.Ins.GetGO(hitPointEffectName, true, GamePool.PoolType.Prefab);
            hitPointEffectGo.transform.localScale = Vector3.one;
        }

        if (addToMainGo)
        {
            tv.FxGo = effectGO;
        }
        // lastPosV3 remembers the target's centre so the beam keeps pointing at the last known
        // spot after the target dies.
        lastPosV3 = targetUnit.centerPointOfModel.position;
        AdjustLength();
    }
    void AdjustLength()
    {
        if (tv.BelongUnit == null || tv.BelongUnit.Dead)
        {
            End();
            return;
        }
        if (targetUnit != null)
        {
            if(!targetUnit.Dead)
                lastPosV3 = targetUnit.centerPointOfModel.position;

            // The rotation is taken from the beam's previous position before it is moved to the
            // shot point, so it lags one frame when the shot point moves.
            Quaternion Rotation = Quaternion.LookRotation(lastPosV3 - effectGO.transform.position);
            effectGO.transform.position = shotPoint.position;
            effectGO.transform.rotation = Rotation;
            if (headEffectGo != null)
            {
                headEffectGo.transform.position = shotPoint.position;
                headEffectGo.transform.rotation = Rotation;
            }

            if (hitPointEffectGo != null)
            {
                hitPointEffectGo.transform.position = lastPosV3;
                hitPointEffectGo.transform.rotation = Rotation;
            }

            // The beam prefab is scaled along local Z to the distance, so it is expected to be one
            // unit long; a target 5 units away gives a Z scale of 5.
            float dis = Vector3.Distance(lastPosV3, effectGO.transform.position);
            effectGO.transform.localScale = new Vector3(1, 1, dis);
        }
        else
        {
            End();
        }
    }
}
