/*
 * Starts the slide-in on entry and moves to Using after 0.5 seconds.
 */
using UnityEngine;

public class PaoPaoTalkStateAppear : PaoPaoTalkState
{
    private float time = 0.5f;
    public override void Init(IStateObj player, StateControl control)
    {
        base.Init(player, control);
    }

    public override void OnEnter(object[] args = null)
    {
        base.OnEnter(args);
        PaoPaoTalk.AppearAnim();
    }

    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (timing >= 0.5f)
        {
            control.ChangeState(StateType.PaoPaoTalkStateUsing);
        }
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Close requests in the first 0.5 seconds are dropped, so a tap during the slide-in does
        // not cut it short.
        if (this.timing < 0.5f)
        {
            return;
        }
        control.ChangeState(StateType.PaoPaoTalkStateDisAppear);
    }
}
