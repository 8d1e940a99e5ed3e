using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
/// <summary>
/// Skill part that places summoned monsters around a centre point, either at once or after a delay
/// counted in unscaled frame time.
/// </summary>
public class SkillPart_SummonOnDeath : SkillPartBase
{
    int tarSummonID;
    MonsterData monsterData;
    float delayTime;
    bool summoned;
    bool needPush;
    Vector3 tarCenterPos;
    int summonCount;
    public UnitType tarType;
    public int tarStar;
    public int tarLevel;
    public SkillPart_SummonOnDeath(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Vector3 _tarCenterPos,int tarMonID, float _delayTime, int count, bool _push = false) : base(_belongGroup, condition)
    {
        tarSummonID = tarMonID;
        monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(tarSummonID);
        delayTime = _delayTime;
        summonCount = count;
        needPush = _push;
        tarCenterPos = _tarCenterPos;
    }

    /// <summary>
    /// A delay of zero or less summons right here in Start, and Action then does nothing because it
    /// only ticks while delayTime is positive.
    /// </summary>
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
            // Counts down with Time.deltaTime rather than the owner's UnitDeltaTime, so
            // owner-specific time scaling does not stretch this delay.
            delayTime -= Time.deltaTime;
            if (delayTime <= 0)
            {
                Summon();
            }
        }
    }
    public override void End()
    {
    }

    void Summon()
    {
        // Nothing is summoned once the battle is over or when the count is zero or negative.
        if (GameMode_Base.Ins.battleState==BattleState.Over||summonCount <= 0) return;

        List<Vector3> posList = new List<Vector3>();

        int type = summonCount;
        // Only a count of exactly 6 produces positions; any other count leaves posList empty and
        // the loop below spawns nothing.
        if (type == 6)
        {
            float moveDis = 1f;
            posList.Add(CommonFunction.GetSavePoint(tarCenterPos + new Vector3(moveDis * 2, 0, 0), monsterData.NavRadius, 20));
            posList.Add(CommonFunction.GetSavePoint(tarCenterPos - new Vector3(moveDis * 2, 0, 0), monsterData.NavRadius, 20));
            // 1.732 is about sqrt(3), so with moveDis 1 each point sits 2 units from the centre at
            // 60 degree steps, for example (1, 0, 1.732) has length 2.
            posList.Add(CommonFunction.GetSavePoint(tarCenterPos + new Vector3(moveDis, 0, moveDis * 1.732f), monsterData.NavRadius, 20));
            posList.Add(CommonFunction.GetSavePoint(tarCenterPos - new Vector3(moveDis, 0, moveDis * 1.732f), monsterData.NavRadius, 20));
            posList.Add(CommonFunction.GetSavePoint(tarCenterPos + new Vector3(moveDis, 0, -moveDis * 1.732f), monsterData.NavRadius, 20));
            posList.Add(CommonFunction.GetSavePoint(tarCenterPos - new Vector3(moveDis, 0, -moveDis * 1.732f), monsterData.NavRadius, 20));
        }

        for (int i = 0; i < posList.Count; i++)
        {
            Unit summonU = null;

            // With push, units spawn at the centre and slide out to their slot; otherwise they
            // spawn directly on their slot.
            if (needPush)
            {
                summonU = CommonFunction.SummonSpawnUnit(tarType, tarSummonID, tarStar, tarLevel, tarCenterPos, -90, false,
            tv.BelongUnit.UnitProperty.rate, tv.BelongUnit.UnitProperty.advancePropertys, true);
            }
            else
            {
                summonU = CommonFunction.SummonSpawnUnit(tarType, tarSummonID, tarStar, tarLevel, posList[i], tarCenterPos.y, true,
           tv.BelongUnit.UnitProperty.rate, tv.BelongUnit.UnitProperty.advancePropertys, true);
            }
            if (needPush)
            {
                // The pushed unit is enabled only when its 0.5 second move finishes, since it was
                // spawned with the enable flag false.
                summonU.transform.DOMove(posList[i], 0.5f).OnComplete(() =>
                {
                    CommonFunction.EnableUnit(summonU);
                });
            }
        }
    }

}
