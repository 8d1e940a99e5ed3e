/*
 * Shared base for the bubble states. It keeps the owning PaoPaoTalk and a timer that resets on
 * entry, and gives no-op play and close hooks.
 */
using UnityEngine;

public class PaoPaoTalkState : BaseState
{
    protected PaoPaoTalk PaoPaoTalk;

    protected float timing;

    public override void Init(IStateObj player, StateControl control)
    {
        base.Init(player, control);
        PaoPaoTalk = player as PaoPaoTalk;
    }

    public override void OnEnter(object[] args = null)
    {
        base.OnEnter(args);
        timing = 0;
    }

    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        // Adds Time.deltaTime, which equals the passed value when ticked from PaoPaoTalk.Update.
        timing += Time.deltaTime;
    }

    public virtual void Invoke_Close()
    {

    }

    public virtual void OnPlay()
    {

    }
}
