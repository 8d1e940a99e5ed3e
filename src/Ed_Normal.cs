using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Ed_Normal : EventDetailBase
{
    [Space]
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtDesc;
    public Image imgEvent;
    public GameObject btnConfirm;
    public TextMeshProUGUI txtConfirm;
    protected LevelEventType eventType;
    private System.Action closeCallback;

    protected override void OnInit()
    {
        CommonFunction.SetTxt(txtConfirm , 1108);
        btnConfirm.SetClickEvent(ConfirmOnClick);
    }

    protected override void OnOpen(FightData.GameEvent data)
    {
        // The event config ID doubles as the LevelEventType value.
        eventType = (LevelEventType)data.Id;
        LevelEventData configData = BaseRefDataSingleton<RefLevelEventList, LevelEventData>.Instance.Get(data.Id);
        CommonFunction.SetTxt(txtTitle, configData.LocalTitle);
        CommonFunction.SetTxt(txtDesc, configData.LocalDesc);
        imgEvent.SetSprite("Event_Atlas", configData.Icon);
    }

    private void ConfirmOnClick()
    {
        if(eventType == LevelEventType.Coin_1)
        {
            // The coin event grants 15 coins; every other event type becomes a buff.
            FightSceneUI.Ins.ProcessingCoin(true,15);
        }
        else
        {
            BasePrefData<FightData>.Instance.AddBuff(eventType);
        }
        CloseOnFinish();
    }

    public void Open(FightData.GameEvent data, System.Action closeCallback)
    {
        // Opens without showing the panel: the event is applied and the panel closes at once.
        this.closeCallback = closeCallback;
        eventType = (LevelEventType)data.Id;
        BaseRefDataSingleton<RefLevelEventList, LevelEventData>.Instance.Get(data.Id);
        if(eventType == LevelEventType.Coin_1)
        {
            FightSceneUI.Ins.ProcessingCoin(true,15);
        }
        else
        {
            BasePrefData<FightData>.Instance.AddBuff(eventType);
        }
        CloseOnFinish();
    }
}
