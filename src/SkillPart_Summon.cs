using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Summons 4 or 6 copies of a monster around the caster, with the caster's star, level and stats.
/// </summary>
public class SkillPart_Summon : SkillPartBase
{
    int tarSummonID;
    MonsterData monsterData;
    float delayTime;
    bool summoned;
    bool ignoreDeath;
    bool needPush;
    int summonCount;
    string summonFx;

    public SkillPart_Summon(SkillGroupBase _belongGroup, SkillPartConditionBase condition, int tarMonID, float _delayTime,int count, bool _ignoreDeath=false, bool _push=false, string summonFx=null) : base(_belongGroup, condition)
    {
        tarSummonID = tarMonID;
        monsterData =BaseRefDataSingleton<RefMonsterList,  MonsterData>.Instance.Get(tarSummonID);
        delayTime = _delayTime;
        summonCount = count;
        ignoreDeath = _ignoreDeath;
        needPush = _push;
        this.summonFx = summonFx;
    }

    public override void Start()
    {
        if (delayTime <= 0)
        {
            Summon();
        }
    }
    public override void Action()
    {
        if (delayTime > 0)
        {
            // Counts down with the unit's own delta time, so the delay follows unit speed.
            delayTime -= tv.BelongUnit.UnitDeltaTime;
            if (delayTime <= 0)
            {
                Summon();
            }
        }

    }
    public override void End() { }
    /// <summary>
    /// 召唤额外数量的技能具体行动
    /// </summary>
    private void Summon()
    {
        // Unless ignoreDeath is set, a dead caster or a finished battle stops the summon; a count
        // of 0 or below always does.
        if (tv.BelongUnit == null || ((!ignoreDeath && tv.BelongUnit.Dead) || (!ignoreDeath && GameMode_Base.Ins.battleState == BattleState.Over) || summonCount <= 0))
            return;



        UnitComponent_SummonLimit component_SummonLimit = null;
        // The summon limit component is looked up only when ignoreDeath is false; if several exist
        // the last one is used.
        if (!ignoreDeath)
        {
            for (int i = 0; i < tv.BelongUnit.unitComponents.Count; i++)
            {
                if (tv.BelongUnit.unitComponents[i] is UnitComponent_SummonLimit)
                {
                    component_SummonLimit = (UnitComponent_SummonLimit)tv.BelongUnit.unitComponents[i];
                }
            }
        }
       

        List<Vector3> listPos = new List<Vector3>();
        // Only counts of 4 and 6 make positions; any other count summons nothing.
        switch (summonCount)
        {
            case 4:
                // Four points 2 units away on the caster's local right, left, front and back, each
                // moved to a safe spot.
                listPos.Add(CommonFunction.GetSavePoint( tv.BelongUnit.transform.position + tv.BelongUnit.transform.right *2, monsterData.NavRadius, 20));
                listPos.Add(CommonFunction.GetSavePoint(tv.BelongUnit.transform.position - tv.BelongUnit.transform.right * 2, monsterData.NavRadius, 20));
                listPos.Add(CommonFunction.GetSavePoint(tv.BelongUnit.transform.position + tv.BelongUnit.transform.forward * 2, monsterData.NavRadius, 20));
                listPos.Add(CommonFunction.GetSavePoint(tv.BelongUnit.transform.position - tv.BelongUnit.transform.forward * 2, monsterData.NavRadius, 20));
                break;
            // Six points 2 units apart in world space at 60 degree steps, since (1, 0, 1.732) has
            // length 2.
            case 6:
                float pos= 1;
                listPos.Add(CommonFunction.GetSavePoint(tv.BelongUnit.transform.position + new Vector3((2) *pos,0,0), monsterData.NavRadius, 20));
                listPos.Add(CommonFunction.GetSavePoint(tv.BelongUnit.transform.position - new Vector3((2) * pos, 0, 0), monsterData.NavRadius, 20));

                listPos.Add(CommonFunction.GetSavePoint(tv.BelongUnit.transform.position + new Vector3(1 * pos, 0, 1.732f * pos), monsterData.NavRadius, 20));
                listPos.Add(CommonFunction.GetSavePoint(tv.BelongUnit.transform.position - new Vector3(1 * pos, 0, 1.732f * pos), monsterData.NavRadius, 20));

                listPos.Add(CommonFunction.GetSavePoint(tv.BelongUnit.transform.position + new Vector3(1 * pos, 0, -1.732f * pos), monsterData.NavRadius, 20));
                listPos.Add(CommonFunction.GetSavePoint(tv.BelongUnit.transform.position - new Vector3(1 * pos, 0, -1.732f * pos), monsterData.NavRadius, 20));
                break;
            default:
                break;
        }

        for (int k = 0; k < listPos.Count; k++)
        {
            Unit summonU = null;
            // With needPush the unit spawns on the caster and slides 0.5 s to its point before it
            // is enabled.
            if (needPush)
            {
                summonU = CommonFunction.SummonSpawnUnit(tv.BelongUnit.UnitType, tarSummonID, tv.BelongUnit.FightUnit.Star, tv.BelongUnit.FightUnit.Level, tv.BelongUnit.transform.position, -90f, false, tv.BelongUnit.UnitProperty.rate, tv.BelongUnit.UnitProperty.advancePropertys, true);
            }
            else
            {
                // Without push the unit spawns straight at its point, enabled.
                summonU = CommonFunction.SummonSpawnUnit(tv.BelongUnit.UnitType, tarSummonID, tv.BelongUnit.FightUnit.Star, tv.BelongUnit.FightUnit.Level, listPos[k], tv.BelongUnit.transform.eulerAngles.y,true, tv.BelongUnit.UnitProperty.rate, tv.BelongUnit.UnitProperty.advancePropertys, true);
            }

            // Each summon is registered with the limit and unregistered through its death
            // callback.
            if (component_SummonLimit != null)
            {
                component_SummonLimit.SummonAdd(summonU.ID);
                summonU.RegisterOnDeathCallback(component_SummonLimit.SummonDeath);
            }



            if (needPush)
            {
                summonU.transform.DOMove(listPos[k], 0.5f).OnComplete(() => { CommonFunction.EnableUnit(summonU); });
            }

            if (!string.IsNullOrEmpty(summonFx))
            {
                GameObject go = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/" + summonFx));
                // The effect is raised 0.05 units to sit just above the ground, at the spawn
                // position rather than the final point.
                go.transform.position = summonU.transform.position + new Vector3(0, 0.05f, 0);
                DelayCloseFlag effectDelayCloseFlag = go.AddComponent<DelayCloseFlag>();
                if (effectDelayCloseFlag)
                {
                    effectDelayCloseFlag.DestroyWhenOver = true;
                }
            }
           
            
        }
    }
}
