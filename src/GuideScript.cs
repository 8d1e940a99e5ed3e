using UnityEngine;

public class GuideScript : BaseGuide
{
    private int commandId;
    public override void Init(GuideManager manager, GuideConfigData configData)
    {
        base.Init(manager, configData);

        commandId = int.Parse(guideParams[0]);
    }

    public override void Start()
    {
        // The command runs and the step ends right away, within the same Start.
        base.Start();
        CommandUtil.ExcuteCommand(commandId);
        End();
    }

    public override void End()
    {
        base.End();
    }
}
