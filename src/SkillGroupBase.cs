using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One stage of a cast: runs its parts each frame until all have ended, then counts as finished.
/// NextGroupList holds the stages that follow.
/// </summary>
public class SkillGroupBase
{
    public Unit BelongUnit
    {
        get; protected set;

    }
    public Unit TarUnit {
        get; protected set;

    }
    public SkillConfigData skillConfigData
    {
        get; protected set;
    } 
    protected List<SkillPartBase> skillPartBases = new List<SkillPartBase>();
    protected List<SkillGroupBase> nextGroupList = new List<SkillGroupBase>();
    public List<SkillPartBase> SkillParts => skillPartBases;
    public List<SkillGroupBase> NextGroupList => nextGroupList;
    public SkillEntityBase belongEntity;
    public int CurLv;
    protected Vector3 tarPos;
    public Vector3 TargetPos => tarPos;
    protected bool isEnd;
    public bool IsEnd => isEnd;
    protected bool isAniFinish;
    public bool IsAniFinish => isAniFinish;

    public bool nextIsAniList { get; private set; }
    public GameObject FxGo;

    protected EventNotifyBase<ushort> notify = new EventNotifyBase<ushort>();
    public EventNotifyBase<ushort> Notify => notify;
    protected bool canbreak;
 
    public virtual void SetLv(int curLv)
    {
        CurLv = curLv;
    }
    /// <summary>
    /// notify is cleared before the handlers are added, so a pooled group reused through Init does
    /// not stack duplicate listeners. Event 0 marks the animation finished and event 1 ends the
    /// logic.
    /// </summary>
    public void Init(Unit U,Unit tarU, SkillConfigData skill,bool _nextIsAniList=false)
    {
        BelongUnit = U;
        TarUnit = tarU;
        skillConfigData = skill;
        notify.CleanUp();
        nextIsAniList = _nextIsAniList;
        notify.add(0,SkillAniFinish);
        notify.add(1, SkillLogicFinish);
    }

    public bool CanBreak
    {
        get
        {
            // A group with no effect object can always be broken.
            return FxGo==null|| canbreak;
        }
        set
        {
            canbreak = value;
        }
    }

    /// <summary>
    /// Does nothing once ended. While the target is alive its position is cached, so after the
    /// target dies the parts keep aiming at the last known spot.
    /// </summary>
    public void Update()
    {
        if (isEnd)
        {
            return;
        }

        if (TarUnit != null&&!TarUnit.Dead)
        {
            tarPos = TarUnit.transform.position;
        }
        bool isAllPartEnd = true;
        for (int i = 0; i < skillPartBases.Count; i++)
        {
            // The state is checked again after Update, so a part that ends during this frame still
            // counts as ended.
            if (skillPartBases[i].PartState != SkillPartState.End)
            {
                skillPartBases[i].Update();
            }

            if (skillPartBases[i].PartState!=SkillPartState.End)
            {
                isAllPartEnd = false;
            }
        }

        if (!isEnd&&isAllPartEnd)
        {
            SkillLogicFinish();
        }

        if (IsEnd)
        {
            isAniFinish = true;
        }
    }

    public void SetParts(List<SkillPartBase> partList)
    {
        skillPartBases.AddRange(partList);
    }

    public void SetNext(SkillGroupBase next)
    {
        nextGroupList.Add(next);
    }

    public void SetTarget(Unit targetUnit)
    {
        TarUnit = targetUnit;
    }
    public void SkillAniFinish()
    {
        isAniFinish = true;
    }
    /// <summary>
    /// Safe to call more than once, because a second call returns early. It force-ends every part
    /// that is still running and sends the effect object back to the pool.
    /// </summary>
    public void SkillLogicFinish()
    {
        if (isEnd)
        {
            return;
        }
        isEnd = true;
        isAniFinish = true;
        for (int i = 0; i < skillPartBases.Count; i++)
        {
            if (skillPartBases[i].PartState != SkillPartState.End)
            {
                skillPartBases[i].End();
            }

        }
        if (FxGo!=null)
        {
            GamePool.Ins.RecycleGO(FxGo.name, FxGo.transform);
            FxGo = null;
        }
    }
}
