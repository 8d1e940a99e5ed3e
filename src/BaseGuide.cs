using UnityEngine;
using System.Collections.Generic;

public class BaseGuide
{
    protected GuideConfigData configData;
    public GuideConfigData ConfigData
    {
        get
        {
            return configData;
        }
    }
    protected GuideManager manager;
    protected string[] guideParams;
    private bool paopaoTalk;
    protected bool addListenered = false;
    /// <summary>
    /// GuideParam is split on '|'; subclasses read their fields by position from guideParams.
    /// </summary>
    public virtual void Init(GuideManager manager, GuideConfigData configData)
    {
        this.manager = manager;
        this.configData = configData;
        guideParams = configData.GuideParam.Split('|');
    }

    public virtual void Start()
    {
        TapDBManager.Instance.OnEvent("引导", new Dictionary<string, object> { { "引导名称", configData.Mark }, { "GuideId", configData.Id.ToString() } });
        TDGAMission.OnBegin("引导_" + configData.Id.ToString());

        // The flag keeps listeners from being added twice if Start runs again before End.
        if (!addListenered)
        {
            AddListener();
            addListenered = true;
        }
    }

    public virtual void DelayStart()
    {
        PaoPaoTalk();
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Hides the bubble only if this guide opened it, removes listeners, then tells the manager the
    /// step is over.
    /// </summary>
    public virtual void End()
    {
        if (paopaoTalk)
        {
            this.manager.PaoPaoTalk.StateCtrl.ChangeState(StateType.PaoPaoTalkStateDisAppear, false);
            paopaoTalk = false;
        }
        if (addListenered)
        {
            RemoveListener();
            addListenered = false;
        }
        TDGAMission.OnCompleted("引导_" + configData.Id.ToString());
        manager.OnEndOneGuide(this);
    }

    public void PaoPaoTalk()
    {
        // An empty PaoPaoTalk config means no bubble and leaves paopaoTalk false.
        if (string.IsNullOrEmpty(configData.PaoPaoTalk))
        {
            return;
        }
        PaoPaoTalkParam param = new PaoPaoTalkParam(configData.PaoPaoTalk);
        manager.PaoPaoTalk.Play(param, string.Empty, string.Empty, null);
        paopaoTalk = true;
    }

    public virtual void AddListener()
    {
    }
    public virtual void RemoveListener()
    {
    }
}
