using System;using System.Collections;using System.Collections.Generic;using UnityEngine;

/// <summary>
/// Base class for skill trigger volumes: it filters units by side and lock target, ticks repeated
/// damage for Stay mode, applies buffs and counts hits.
/// </summary>
public abstract class SkillColliderBase : MonoBehaviour
{
    

    protected int hitTimes;
    protected int damage;
    protected SkillDamageType damageType;
    protected SkillDamageTarget damageTarget; 
    protected float ittTime;
    protected float timeCounter;
    protected bool isLockTarget;

    public SkillGroupBase BelongGroup { get; protected set; }

    /// <summary>
    /// Per-unit stay time in seconds, keyed by unit ID, for Stay-type damage.
    /// </summary>
    protected Dictionary<int, float> allStayCounter = new Dictionary<int, float>();
    protected string hitEffResName="";

    protected List<BuffData> buffs = new List<BuffData>();
    private void OnTriggerEnter(Collider other)
    {
        Unit u = other.gameObject.GetComponent<Unit>();
        if (u != null && !u.Dead)
        {
            if (damageType == SkillDamageType.Stay)
            {
                // The counter is reset even when the unit is then filtered out, so later stay
                // ticks always find its entry.
                if (!allStayCounter.ContainsKey(u.ID))
                {
                    allStayCounter.Add(u.ID, 0);
                }
                else
                {
                    allStayCounter[u.ID] = 0;
                }
            }
            if (!CanDamageThisUnit(u))
            {

                return;
            }
            SkillEnter(u);
            CheckBuffs(u);
            CheckHitTimes();
        }
    }


    private void OnTriggerStay(Collider other)
    {
        Unit u = other.gameObject.GetComponent<Unit>();
        if (u != null && !u.Dead && damageType == SkillDamageType.Stay)
        {
            // The indexer assumes OnTriggerEnter already added this unit's ID.
            allStayCounter[u.ID] += Time.deltaTime;
            if (allStayCounter[u.ID] >= ittTime)
            {
                // The leftover time is carried over instead of zeroed, so with ittTime 0.5 and
                // 0.52 accumulated, 0.02 carries into the next tick.
                allStayCounter[u.ID] = allStayCounter[u.ID] - ittTime;
                if (!CanDamageThisUnit(u))
                {
                    return;
                }
                SkillStay(u);

                CheckBuffs(u);
                CheckHitTimes();
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        Unit u = other.gameObject.GetComponent<Unit>();
        if (u != null && !u.Dead)
        {
            SkillExit(u);

        }
    }

    public void CheckHitTimes()
    {
        // Each hit uses one charge; reaching zero broadcasts SkillFinish, and further hits keep
        // counting below zero.
        hitTimes--;
        if (hitTimes <= 0)
        {
            BelongGroup.Notify.broadcast(SkillEvent.SkillFinish);
        }
    }

    void CheckBuffs(Unit tarU)
    {
        if(buffs.Count>0 && tarU!=null && tarU.buffSystem != null && !tarU.Dead)
        {
            tarU.buffSystem.Add(BaseSingleton<BuffManager>.Ins.GetBuffEntitys(tarU, buffs,gameObject, BelongGroup.CurLv));
            
        }
        
        
        
    }

    /// <summary>
    /// Replaces the buff list rather than adding to it.
    /// </summary>
    public  void AddBuff(List<BuffData> bs)
    {
        buffs.Clear();
        buffs.AddRange(bs);
    }
  
    public abstract void SkillEnter(Unit u);
    
    public abstract void SkillStay(Unit u);

    public abstract void SkillExit(Unit u);

    bool CanDamageThisUnit(Unit u)
    {
        if (BelongGroup.BelongUnit != null)
        {
            // Enemy mode rejects same-side units and SameSide mode rejects the other side, checked
            // only while the owner exists.
            if ((damageTarget == SkillDamageTarget.Enemy && u.UnitType == BelongGroup.BelongUnit.UnitType)
                || (damageTarget == SkillDamageTarget.SameSide && u.UnitType != BelongGroup.BelongUnit.UnitType))
                return false;
            if (isLockTarget && BelongGroup.BelongUnit.currentTarget != null && u.ID != BelongGroup.BelongUnit.currentTarget.ID)
                return false;
        }
        // && binds tighter than ||, so this reads as (ComputerAll and not Enemy) or (PlayerAll and
        // not Player).
        if (damageTarget == SkillDamageTarget.ComputerAll
            && u.UnitType != UnitType.Enemy || damageTarget == SkillDamageTarget.PlayerAll
            && u.UnitType != UnitType.Player)
        {

            return false;
        }
        return true;
    }
}
