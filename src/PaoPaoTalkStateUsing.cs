/*
 * Idle state while the bubble is fully shown; a close request plays the click sound and starts the
 * disappear.
 */
using UnityEngine;

public class PaoPaoTalkStateUsing : PaoPaoTalkState
{
    public override void OnEnter(object[] args = null)
    {
        base.OnEnter(args);
    }

    public override void Invoke_Close()
    {
        base.Invoke_Close();
        AudioManager.Instance.PlaySound(AudioManager.Sound_Click);
        control.ChangeState(StateType.PaoPaoTalkStateDisAppear);
    }

    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);

    }
}
