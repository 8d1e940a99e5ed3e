/*
 * Map character whose behaviour runs through a StateControl holding idle, run and attack states.
 * Init must be called before Update, since it creates the state machine and enters idle. Movement
 * requests go through GoTo, which switches to the run state and hands it the target. Pause and
 * resume act together on that run state, the Animator speed and the walk sound. Refresh snaps the
 * character to its saved position and unlocks that tile.
 */
using System;
using UnityEngine;

/// <summary>
/// 地图人物
/// </summary>
public class BaseMapRole : MonoBehaviour, IStateObj
{
    public Animator Animator;
    StateControl stateCtrl;
    public StateControl StateCtrl
    {
        get
        {
            return stateCtrl;
        }
    }

    MapRoleControl manager;
    public MapRoleControl Manager
    {
        get
        {
            return manager;
        }
    }

    protected Vector2Int rolePos;
    public Vector2Int RolePos
    {
        get
        {
            return rolePos;
        }
        set
        {
            rolePos = value;
        }
    }

    public Vector2Int LastRouteIndex
    {
        get
        {
            // Reads the stored run state object even when another state is current.
            MapRoleStateRun run = StateCtrl.AllStates[StateType.MapRoleStateRun] as MapRoleStateRun;
            return run.LastRouteIndex;
        }
    }

    /// <summary>
    /// 行走的音效
    /// </summary>
    public AudioSource walkSource;
    /// <summary>
    /// 在跑步状态下每走一格直接扣除体力
    /// </summary>
    public int CostEnergyInRun;

    /// <summary>
    /// Makes pause and resume idempotent; it is set whether or not a run is in progress.
    /// </summary>
    public bool IsPause = false;

    public void Init(MapRoleControl manager)
    {
        this.manager = manager;

        stateCtrl = new StateControl();
        stateCtrl.Init(this);

        stateCtrl.AddState<MapRoleStateIdle>(StateType.MapRoleStateIdle);
        stateCtrl.AddState<MapRoleStateRun>(StateType.MapRoleStateRun);
        stateCtrl.AddState<MapRoleStateAttack>(StateType.MapRoleStateAttack);

        stateCtrl.ChangeState(StateType.MapRoleStateIdle);
    }

    public void Update()
    {
        stateCtrl.OnUpdate(Time.deltaTime);
    }

    /// <summary>
    /// 刷新位置
    /// </summary>
    public void Refresh()
    {
        // The position comes from saved role data, not the transform, so the transform always
        // follows whatever that data holds.
        RolePos = BasePrefData<MapRoleData>.Instance.RolePos;
        transform.position = MapUtil.GetPosByIndex(RolePos);
        MapManager.Instance.UnlockMapElm(RolePos);
    }

    /// <summary>
    /// 行走到指定位置
    /// </summary>
    public bool GoTo(MapElemBaseMono mono, Action completeCallback, bool penultimate = false)
    {
        // A request made while already running is rejected with false; the current run is not
        // redirected.
        if (IsRunning())
        {
            return false;
        }

        // The state has to be switched before CurState is cast, or the cast would yield null.
        StateCtrl.ChangeState(StateType.MapRoleStateRun);
        MapRoleStateRun ret = StateCtrl.CurState as MapRoleStateRun;
        return ret.GoTo(mono, completeCallback, penultimate);
    }

    public void PauseGoTo()
    {
        if (IsPause)
        {
            return;
        }
        MapRoleStateRun ret = StateCtrl.CurState as MapRoleStateRun;
        if (ret != null)
        {
            ret.PauseGoTo();
        }

        IsPause = true;
        Animator.speed = 0;
        AudioManager.Instance.StopSound(walkSource);
    }

    public void ContinueGoTo()
    {
        if (IsPause == false)
        {
            return;
        }
        MapRoleStateRun ret = StateCtrl.CurState as MapRoleStateRun;
        if (ret != null)
        {
            // The walk sound restarts only if the run state is current, but the animator resumes
            // either way.
            walkSource = AudioManager.Instance.PlaySound("map_walk_cut");
            ret.ContinueGoTo();
        }


        IsPause = false;
        Animator.speed = 1;
    }

    public void UpdateGoToState(bool isPause)
    {
        if (isPause)
        {
            PauseGoTo();
        }
        else
        {
            ContinueGoTo();
        }
    }

    public bool IsRunning()
    {
        // Serves as GoTo's re-entry guard and lets tile clicks decide whether to stop the path
        // line.
        return StateCtrl.CurState is MapRoleStateRun;
    }

    public void PlayAttack(Action completeCallback)
    {
        // Switches state unconditionally, so an ongoing run is replaced by the attack; the
        // callback is attached after the new state is entered.
        StateCtrl.ChangeState(StateType.MapRoleStateAttack);
        MapRoleStateAttack attack = StateCtrl.CurState as MapRoleStateAttack;
        attack.SetCompleteCallback(completeCallback);
    }
}
