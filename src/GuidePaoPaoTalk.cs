using UnityEngine;

public class GuidePaoPaoTalk : BaseGuide
{
    private PaoPaoTalkParam paopaoTalkParam;

    public override void Init(GuideManager manager, GuideConfigData configData)
    {
        base.Init(manager, configData);
        paopaoTalkParam = new PaoPaoTalkParam(this.configData.GuideParam);
    }

    public override void Start()
    {
        base.Start();
        // End is passed as the bubble's completion callback, so closing the bubble ends the step.
        manager.PaoPaoTalk.Play(paopaoTalkParam, string.Empty, string.Empty, End, true);
        DelayStart();
    }
}
