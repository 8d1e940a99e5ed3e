using System;
using System.Collections.Generic;
using UnityEngine;

public class StateControl
{
    protected Dictionary<StateType, BaseState> allStates = new Dictionary<StateType, BaseState>();
    protected IStateObj player;
    public Dictionary<StateType, BaseState> AllStates => allStates;
    protected BaseState curState;

    public BaseState CurState
    {
        get => curState;
        set
        {
            // Setting null calls OnExit on the old state. Setting a non-null state replaces it
            // with no exit or enter calls.
            if (value == null && curState != null)
            {
                curState.OnExit();
            }

            curState = value;
        }
    }
    public void Init(IStateObj player)
    {
        this.player = player;
        allStates.Clear();
        CurState = null;
    }

    /// <summary>
    /// T needs a public parameterless constructor. Adding the same StateType twice throws from
    /// Dictionary.Add.
    /// </summary>
    public void AddState<T>(StateType stateType) where T : BaseState
    {
        object state = Activator.CreateInstance(typeof(T));
        if (state == null)
        {
            Debug.LogWarning("创建item失败");
            return;
        }
        BaseState tmpState = state as BaseState;
        tmpState.StateType = stateType;
        tmpState.Init(player,this);
        allStates.Add(stateType, tmpState);
    }

    public void OnUpdate(float deltaTime)
    {
        if (curState != null)
        {
            curState.OnUpdate(deltaTime);
        }
    }

    /// <summary>
    /// OnExit is called on every registered state, not only the current one.
    /// </summary>
    public void OnShutdown()
    {
        foreach (var state in allStates)
        {
            state.Value.OnExit();
        }
        allStates.Clear();
        curState = null;
    }

    public  void ChangeState(StateType stateType, bool force = false,object[] args=null )
    {
        // Re-entering the current state is skipped unless force is set. With force, it exits and
        // then enters again.
        if (curState!=null&&curState.StateType == stateType&&!force)
        {
            return;
        }
        if (curState != null)
        {
            curState.OnExit();
            curState = null;
        }
        // The old state has already exited at this point, so an unknown type leaves no current
        // state.
        if (!allStates.ContainsKey(stateType))
        {
            Debug.LogError("不包含状态 : " + stateType.ToString()+",请添加后重试");
            return;
        }

        curState = allStates[stateType];
        curState.OnEnter(args);
    }
}
