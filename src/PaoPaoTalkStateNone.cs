/*
 * Resting state: it hides the bubble, which also stops its Update, until Play moves it to Appear.
 */
using UnityEngine;

public class PaoPaoTalkStateNone : PaoPaoTalkState
{
    public override void OnEnter(object[] args = null)
    {
        base.OnEnter(args);
        PaoPaoTalk.gameObject.SetActive(false);
    }

    public override void OnPlay()
    {
        base.OnPlay();
        control.ChangeState(StateType.PaoPaoTalkStateAppear);
    }
}
