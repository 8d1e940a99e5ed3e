using System;
using UnityEngine;

/// <summary>		
/// 释放动作
/// </summary>
public class SkillPart_CreateCastFx : SkillPartBase
{
    public string fxName;
    public Vector3 fxOffsetPos;
    public Vector3 targetPos;
    public GameObject effectGO;
    public float LiveTime;
    public float delayTime;
    public Vector3 goScale;
    public bool UseShotPoint;
    public bool needAddToPlayer;
    public bool needLogicFinish;
    public bool UseTarPos;
    public bool lockRotation;
    public Quaternion defaultRotation = Quaternion.identity;
    public SkillPart_CreateCastFx(SkillGroupBase _belongGroup, SkillPartConditionBase condition)
        : base(_belongGroup, condition)
    {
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

        // LiveTime counts from when the effect is created, not from Start.
        if (delayTime <= 0 && LiveTime > 0)
        {
            if (lockRotation && effectGO != null)
            {
                effectGO.transform.rotation = defaultRotation;
            }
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
        if (effectGO != null)
        {
            GamePool.Ins.RecycleGO(effectGO.name, effectGO.transform, false);
            effectGO = null;
        }
    }

    void Create()
    {
        effectGO = GamePool.Ins.GetGO(fxName, true, GamePool.PoolType.Prefab);

        if (UseTarPos)
        {
            effectGO.transform.position = targetPos;
        }
        else
        {
            if (UseShotPoint)
            {
                effectGO.transform.position = tv.BelongUnit.shotPoint.position;
            }
            else
            {
                // Raised by GroundHeight (0.3) so it does not clip into the floor.
                effectGO.transform.position = tv.BelongUnit.transform.position + new Vector3(0, GroundHeight, 0);
            }
        }
        effectGO.transform.localScale = goScale;
        if (tv.BelongUnit != null)
        {
            effectGO.transform.rotation = tv.BelongUnit.transform.rotation;
            if (lockRotation)
            {
                // The caster's rotation at creation is kept and forced every frame while
                // lockRotation is set.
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
            // Once parented, the offset is in the caster's local space. Otherwise it is in world
            // space.
            effectGO.transform.localPosition += fxOffsetPos;
        }
        else
        {
            effectGO.transform.position += fxOffsetPos;
        }
    }
}
