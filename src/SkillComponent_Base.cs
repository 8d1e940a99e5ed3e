using System;using System.Collections;using System.Collections.Generic;using UnityEngine;
/// <summary>
/// Holds one owner's skill cooldown data and the skill entities currently running for it.
/// </summary>
public class SkillComponent_Base
{
    protected Unit belongUnit;
    public float unAttackAndWalkTime;
    protected List<SkillRunningData> allSkillData = new List<SkillRunningData>();
    protected List<SkillEntityBase> runningEntityList = new List<SkillEntityBase>();
    public SkillComponent_Base(Unit u)
    {
        belongUnit = u;
    }

    public List<SkillEntityBase> RunningEntityList
    {
        get => runningEntityList;
    }
    public SkillEntityBase GetRunningEntity(int skillId)
    {
        SkillEntityBase se = null;
        for(int i=0,imax= runningEntityList.Count;i< imax; i++)
        {
            // No break, so with duplicate IDs the last matching entity is returned.
            if (runningEntityList[i].SkillID == skillId)
                se = runningEntityList[i];
        }
        return se;
    }
    public void UpdateSkill()
    {
        
            if (runningEntityList.Count > 0)
        {
            for (int i = 0; i < runningEntityList.Count; i++)
            {
                runningEntityList[i].Update();
            }

            // Finished entities are removed only after every entity has updated this frame; i--
            // keeps the next item from being skipped.
            for (int i = 0; i < runningEntityList.Count; i++)
            {
                if (runningEntityList[i].IsEnd)
                {
                    runningEntityList.RemoveAt(i);
                    i--;
                }
            }
        }
        for (int i = 0; i < allSkillData.Count; i++)
        {
            if (allSkillData[i].cdRunningTime > 0)
            {
                // Cooldowns follow the owner's scaled time when an owner exists.
                if(belongUnit!=null)
                    allSkillData[i].cdRunningTime -= belongUnit.UnitDeltaTime;
                else
                {
                    allSkillData[i].cdRunningTime -= Time.deltaTime;
                }
            }
        }
    }

    public bool InAttackAni
    {
        get
        {
            bool isIn = false;
            for (int i = 0; i < runningEntityList.Count; i++)
            {
                if (runningEntityList[i].IsAttacking)
                    isIn = true;
            }
            return isIn;
        }
    }
    public virtual void Init(int[] skillIDs)
    {

        for (int i = 0; i < skillIDs.Length; i++)
        {
            int skillId = skillIDs[i];
            SkillConfigData con = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(skillId);
            SkillRunningData data = new SkillRunningData()
            {
                SkillConfig = con,
                cdRunningTime = 0
            };
            if (data.SkillConfig.IsPassive)
            {
                // Throws if the configured passive type name does not match a PassiveSkillType
                // member.
                data.passiveType = (PassiveSkillType)System.Enum.Parse(typeof(PassiveSkillType), con.PassiveType);
            }
            allSkillData.Add(data);
        }
    }
    /// <summary>
    /// 使用技能
    /// </summary>
    /// <param name="sid"></param>
    /// <param name="tarU"></param>
    /// <param name="TarPos"></param>
    /// <param name="runCD"></param>
    public void UseSkill(int sid, Unit tarU, Vector3 TarPos = default, bool runCD = true,int curLv=-1)
    {
        // -1 means use the owner's level; with no owner it stays -1.
        if (curLv == -1)
        {
            if(belongUnit!=null)
                curLv = belongUnit.FightUnit.Level;
        }
        SkillEntityBase se = BaseSingleton<SkillManager>.Ins.GetEntity(sid);
        if (se == null) return;
        if (se is MasterSkillEntityBase)
        {
            (se as MasterSkillEntityBase).InitSkill(TarPos, curLv);
        }
        else
        {
            // Non-master, non-passive skills reset the owner's idle and walk timers before they
            // start.
            if (!se.IsPassive)
            {
                belongUnit.Notify.broadcast(FightEvent.AfterAttackSkillOrInItemSkill);
                belongUnit.Notify.broadcast(FightEvent.ResetUnAttackAndWalkTime, FightState.Fight);
            }
           
            se.InitSkill(belongUnit, tarU,curLv);
        }
        runningEntityList.Add(se);
        if (runCD)
        {
            // GetData returns null for a skill not passed to Init, so runCD needs the skill
            // registered there.
            GetData(sid).RunCD(GameControl.Instance.GetCD(belongUnit, se.ConfigData));
        }
    }
    public bool IsSkillReady(int id)
    {
        // Both the unit's own condition check and an elapsed cooldown are required.
        return belongUnit.UnitComsSkillCondition(id) && GetData(id).cdRunningTime <= 0;
    }
    public SkillRunningData GetData(int sid)
    {
        for (int i = 0; i < allSkillData.Count; i++)
        {
            if (allSkillData[i].SkillConfig.ID == sid)
                return allSkillData[i];
        }
        return null;
    }

    public void BreakSkill()
    {
        for(int i = 0; i < runningEntityList.Count; i++)
        {
            runningEntityList[i].EneityBreak();
        }
    }

}

public class SkillRunningData
{
    public SkillConfigData SkillConfig;
    public PassiveSkillType passiveType;
    public float cdRunningTime;
    public void RunCD(float cd)
    {
        cdRunningTime = cd;
    }
}
