using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>		
/// 添加Collider到特效
/// </summary>	
public class SkillPart_AddCollider : SkillPartBase
{
    public bool completed = false;
    public SkillDamageType damageType;
    public int damage;
    public int hitTimes = 0;
    public float liveTime = 999;
    public float itttime = 0.1f;
    public float delayTime = 0;
    public string hitEffectRes = "";
    public bool isLockedTarget = false;
    public bool ignoreBuff = false;
    public bool hitPosAtUnit = false;
    public SkillGroupBase belongGroup;
    public SkillCollider skillCollider;
    public Collider physicCollider;
    private List<BuffData> buffs = new List<BuffData>();
    public SkillDamageTarget damageTarget;
    public bool SkillRangeFx = false;
    public float SkillRangeFxRadius = 0;
    public SkillPart_AddCollider(SkillGroupBase _belongGroup, SkillPartConditionBase condition)
        : base(_belongGroup, condition)
    {
        completed = false;
        belongGroup = _belongGroup;
        skillCollider = null;
        physicCollider = null;

        // SkillTargetType must match a SkillDamageTarget name, because Enum.Parse throws
        // otherwise.
        damageTarget = (SkillDamageTarget)Enum.Parse(typeof(SkillDamageTarget), belongGroup.skillConfigData.SkillTargetType);
        if (belongGroup.skillConfigData.SkillBuff.Length > 0)
        {
            buffs.AddRange(BuffManager.Ins.GetBuffDatas(belongGroup.BelongUnit, belongGroup.TarUnit, belongGroup.skillConfigData.SkillBuff));
        }
    }

    public override void Start()
    {
        if (delayTime <= 0)
        {
            Add();
        }
    }

    public override void Action()
    {
        // Nothing counts down until the group has an effect object, so delay and life start from
        // when it appears.
        if (belongGroup.FxGo == null)
        {
            return;
        }
        if (delayTime > 0)
        {
            delayTime -= Time.deltaTime;
        }
        // liveTime counts down only after the collider is added.
        if (liveTime > 0 && completed)
        {
            liveTime -= Time.deltaTime;
        }
        if (!completed && delayTime <= 0)
        {
            Add();
        }
        if (completed && liveTime <= 0)
        {
            if (skillCollider == null)
            {
                Debug.LogError("skillCollider == null,请检查！" + belongGroup.belongEntity.SkillID);
            }
            if (skillCollider != null && skillCollider.enabled)
            {
                skillCollider.enabled = false;
            }
            if (physicCollider != null && physicCollider.enabled)
            {
                physicCollider.enabled = false;
            }
        }
    }
    public override void End()
    {

    }

    /// <summary>
    /// The effect needs a Collider. Without one, nothing is added and completed stays false, so Add
    /// is tried again every frame.
    /// </summary>
    void Add()
    {
        if (belongGroup.FxGo != null)
        {
            physicCollider = belongGroup.FxGo.GetComponent<Collider>();
            if (physicCollider != null)
            {
                // The collider stays off while the SkillCollider is rebuilt, then is turned back
                // on at the end.
                physicCollider.enabled = false;
            }
            else
            {
                Debug.LogError(belongGroup.FxGo.name + "没有添加范围collider，请检查！");
                return;
            }
            // A pooled effect may still carry an old SkillCollider, so it is replaced to avoid
            // stale settings.
            SkillCollider sc = belongGroup.FxGo.GetComponent<SkillCollider>();
            if (sc != null)
            {
                GameObject.Destroy(sc);
                sc = null;
            }
            sc = belongGroup.FxGo.AddComponent<SkillCollider>();
            // The damage is scaled by level through GetValue when it is added.
            sc.Init(belongGroup, damageType, damageTarget, hitTimes, GetValue(damage), itttime, isLockedTarget, hitEffectRes, hitPosAtUnit, SkillRangeFx, SkillRangeFxRadius);
            sc.enabled = true;
            if (buffs.Count > 0 && !ignoreBuff)
            {
                sc.AddBuff(buffs);
            }
            this.skillCollider = sc;
            completed = true;
            physicCollider.enabled = true;
        }
    }
}
