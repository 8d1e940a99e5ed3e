using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 技能实体
/// </summary>
public abstract class SkillEntityBase{
	protected int skillID;
	public int SkillID { get { return skillID; } }
	public SkillConfigData ConfigData { get; protected set; }
	public bool IsPassive { get; protected set; }
	public Vector3 InheritPos;
	public Quaternion InheritRotation = Quaternion.identity;
	public int CurLv;

	public bool IsEnd { get { return isEnd; } }
	protected bool isEnd;
    public bool IsAttacking { get { return skillNormalList.Count > 0; } }

    protected List<SkillGroupBase> skillNormalList = new List<SkillGroupBase>();
	protected List<SkillGroupBase> skillAniFinishList = new List<SkillGroupBase>();
    public List<Unit> tarUnitList = new List<Unit>();

	public SkillEntityBase (int id)
	{
		this.skillID = id;
		ConfigData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get (id);
	}

	public virtual void Update ()
	{
        // Groups whose animation has finished move to the second list; i-- keeps the index right
        // after RemoveAt.
        for (int i = 0; i < skillNormalList.Count; i++)
        {
            if(skillNormalList[i].IsAniFinish)
            {
                SkillGroupBase release = skillNormalList[i];
                skillNormalList.RemoveAt(i);
                skillAniFinishList.Add(release);
                i--;
            }
        }

        if(skillNormalList.Count > 0)
        {
            for (int i = 0; i < skillNormalList.Count; i++)
            {
                skillNormalList[i].Update();
            }
        }

        for (int i = 0; i < skillAniFinishList.Count; i++)
        {
            if (skillAniFinishList[i].IsEnd)
            {
                SkillGroupBase release = skillAniFinishList[i];
                skillAniFinishList.RemoveAt(i);
                i--;

                // When a group ends, its follow-up groups join the list chosen by nextIsAniList;
                // they first update on this same frame.
                if (release.NextGroupList.Count > 0)
                {
                    if(release.nextIsAniList)
                    {
                        skillAniFinishList.AddRange(release.NextGroupList);
                    }
                    else
                    {
                        skillNormalList.AddRange(release.NextGroupList);
                    }
                }
            }
        }

        if (skillAniFinishList.Count > 0)
        {
            for (int i = 0; i < skillAniFinishList.Count; i++)
            {
                skillAniFinishList[i].Update();
            }
        }

        // The entity ends once both lists are empty.
        if (skillNormalList.Count == 0 && skillAniFinishList.Count == 0)
        {
            EneityEnd();
        }
    }

    /// <summary>
    /// 设置技能组
    /// </summary>
    /// <param name="groupList"></param>
	public void SetGroups (List<SkillGroupBase> groupList)
    {
		// Every group in the tree gets its belongEntity set before it starts updating.
		SetEntity(groupList);
		skillNormalList.AddRange(groupList);
	}

    /// <summary>
    /// 递归遍历技能组 设置引用
    /// </summary>
    /// <param name="_groupList"></param>
	private void SetEntity (List<SkillGroupBase> _groupList)
    {
        for (int i = 0; i < _groupList.Count; i++)
        {
            _groupList[i].belongEntity = this;
            if (_groupList[i].NextGroupList.Count > 0)
            {
                SetEntity(_groupList[i].NextGroupList);
            }
        }
    }

    /// <summary>
    /// 初始化技能实体
    /// </summary>
    /// <param name="unit">释放者</param>
    /// <param name="tarunit">锁定目标</param>
    /// <param name="lv">技能等级</param>
	public virtual void InitSkill (Unit unit, Unit tarunit, int lv)
	{
        // The target is added even when the caster is missing or dead.
        if (tarunit != null && !tarUnitList.Contains(tarunit))
            tarUnitList.Add(tarunit);

        if (unit == null || unit.Dead)
            return;
        
        CurLv = lv;
		// Self buffs apply only if SelfSkillBuff is set and the target type is not SameSide;
		// Enum.Parse throws on a name that is not a SkillDamageTarget.
		if (ConfigData.SelfSkillBuff.Length > 0 && (SkillDamageTarget)Enum.Parse (typeof (SkillDamageTarget), ConfigData.SkillTargetType) != SkillDamageTarget.SameSide) {
			unit.buffSystem.Add (BaseSingleton<BuffManager>.Ins.GetBuffEntitys (unit, BaseSingleton<BuffManager>.Ins.GetBuffDatas (unit, tarunit, ConfigData.SelfSkillBuff), null, CurLv));
		}
	}

    /// <summary>
    /// 完整结束
    /// </summary>
	public virtual void EneityEnd ()
    {
        isEnd = true;
        for (int i = 0; i < skillNormalList.Count; i++)
        {
            skillNormalList[i].SkillLogicFinish();
        }
        for (int i = 0; i < skillAniFinishList.Count; i++)
        {
            skillAniFinishList[i].SkillLogicFinish();
        }
    }

    /// <summary>
    /// 攻击中断时 如果没有不可中断的粒子组 会在当前执行的帧停下时完整结束整个技能实体 如果有不可中断的 会在其播放后结束 
    /// </summary>
    public virtual void EneityBreak()
    {
        bool needLoop = false;
        for (int i = 0; i < skillNormalList.Count; i++)
        {
            if(!skillNormalList[i].CanBreak)
            {
                needLoop = true;
                List<SkillPartBase> partList = skillNormalList[i].SkillParts;
                for (int j = 0; j < partList.Count; j++)
                {
                    // Non-breakable groups only stop aiming and animation, so their other parts
                    // keep running.
                    if (partList[j] is SkillPart_AimUnit || partList[j] is SkillPart_PlayAni)
                    {
                        partList[j].End();
                    }
                }
            }
            skillNormalList[i].SkillAniFinish();
        }

        // The entity ends now only if no group has to keep playing.
        if(!needLoop && skillAniFinishList.Count == 0)
        {
            EneityEnd();
        }
    }

    /// <summary>
    /// 添加新目标
    /// </summary>
    /// <param name="newTarUnit">目标</param>
    /// <param name="canRepeat">是否允许相同目标</param>
    public void AddTargetUnit(Unit newTarUnit,bool canRepeat = false)
    {
        // Without canRepeat, a duplicate target is ignored.
        if (!canRepeat && tarUnitList.Contains(newTarUnit))
            return;
        
        tarUnitList.Add(newTarUnit);
    }
}
