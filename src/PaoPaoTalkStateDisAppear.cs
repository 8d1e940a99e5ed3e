/*
 * Entering runs PaoPaoTalk.Close, which slides the bubble out and calls back; Play during this
 * state restarts the appear.
 */
using UnityEngine;

public class PaoPaoTalkStateDisAppear : PaoPaoTalkState
{
    public override void OnEnter(object[] args = null)
    {
        base.OnEnter(args);
        PaoPaoTalk.Close();
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        // Close requests made before one second in this state are ignored.
        if (timing >= 1)
        {
            control.ChangeState(StateType.None);
        }
    }

    public override void OnPlay()
    {
        base.OnPlay();
        control.ChangeState(StateType.PaoPaoTalkStateAppear);
    }
}
