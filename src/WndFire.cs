using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rest stop window: button 1 heals all cards, button 2 opens event 4 and then moves to the next
/// day.
/// </summary>
public class WndFire : BaseWndSingleton<WndFire, WndFireMono>
{
    protected System.Action closeCallback;
    public void SetData(System.Action closeCallback)
    {
        this.closeCallback = closeCallback;
    }
    public override void OnInit(WndFireMono _T2)
    {
        base.OnInit(_T2);
        CommonFunction.SetButtonClick(mono.Btn1, Invoke_Btn1);
        CommonFunction.SetButtonClick(mono.Btn2, Invoke_Btn2);

        CommonFunction.SetTxt(mono.Text_Title, 10003);
        CommonFunction.SetTxt(mono.Text_Btn1, 10004);
        CommonFunction.SetTxt(mono.Text_Btn2, 10005);
    }

    public void Invoke_Btn1(object obj)
    {
        // Fight data is saved before the heal panel opens; the heal itself runs later inside the
        // panel callback.
        BasePrefData<FightData>.Instance.Save();
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.AllAliveCardPanel.OnOpen(() =>
        {
            for (int i = 0; i < BasePrefData<FightData>.Instance.Units.Count; i++)
            {
                BasePrefData<FightData>.Instance.Units[i].ResetHps();
            }
            for (int i = 0; i < BasePrefData<FightData>.Instance.UnitBag.Count; i++)
            {
                // Skill cards in the bag are skipped because they have no HP to reset.
                if (BasePrefData<FightData>.Instance.UnitBag[i].CardType != CardType.Skill)
                    BasePrefData<FightData>.Instance.UnitBag[i].ResetHps();
            }
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.AllAliveCardPanel.OnAliveCardFire();
        }
        
        );
        Messenger<string>.Broadcast("REFRESH_MAP_UI_BTN", "FIRE");
        OnClose();
    }

    public void Invoke_Btn2(object obj)
    {
        FightData.GameEvent gameEvent = new FightData.GameEvent();
        gameEvent.Id = 4;
        // Depends on eventDetails[2] being the panel that handles id 4; reordering the array
        // breaks this.
        BaseWndSingleton<WndEvent, WndEventMono>.Instance.mono.eventDetails[2].Open(gameEvent, () => 
        {
            BasePrefData<FightData>.Instance.NextDay();
            WndUtil.OpenWnd(nameof(WndStage), FightSceneUI.Ins.console.transform);
            BaseWndSingleton<WndStage, WndStageMono>.Instance.SetData(false, null);
        });
        OnClose();
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }
    
    public override void OnClose()
    {
        // The stored callback runs on every close, including the closes from both buttons.
        closeCallback?.Invoke();
        base.OnClose();
    }
}
