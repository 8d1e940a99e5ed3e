using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pre-battle offer to buy an event; the window is destroyed on close, so mono is null afterwards.
/// </summary>
public class WndGameEvent : BaseWndSingleton<WndGameEvent, WndGameEventMono>
{
    protected GameEventConfigData data;
    private System.Action closeCallback;
    public override void OnInit(WndGameEventMono _T2)
    {
        base.OnInit(_T2);
        CommonFunction.SetButtonClick(mono.BtnGet, Invoke_Get);
        CommonFunction.SetButtonClick(mono.BtnCancle, Invoke_Cancle);
    }

    public void SetData(int gameEventId, System.Action closeCallback)
    {
        data = BaseRefDataSingleton<RefGameEventConfigList, GameEventConfigData>.Instance.Get(gameEventId);
        this.closeCallback = closeCallback;
        // ImgIcon is also loaded from LargeIconPath; data is not null-checked, so an unknown id
        // throws here.
        var icons = data.LargeIconPath.Split('|');
        mono.ImgLargeIcon.sprite = SpriteLoader.Load(icons[0], icons[1]);
        icons = data.LargeIconPath.Split('|');
        mono.ImgIcon.sprite = SpriteLoader.Load(icons[0], icons[1]);
        CommonFunction.SetTxt(mono.TxtDesc, data.DescKey);
        CommonFunction.SetTxt(mono.TextName, data.NameKey);
        // Opens a colour tag around the localized name; NameColor is a hex value without '#'.
        mono.TextName.text = string.Format("<color=#{0}>" + mono.TextName.text, data.NameColor);
    }

    public void Invoke_Get(object obj)
    {
        var diamond = mono.BtnGet.GetComponent<DiamondCostMono>();
        // With a diamond cost component the grant waits for a successful payment; without it the
        // event is granted at once.
        if (diamond != null)
        {
            diamond.Procressing(() => { 
                Success();
                closeCallback?.Invoke();
            }, $"战斗前购买事件:{data.ID}");
        }
        else
        {
            closeCallback?.Invoke();
            Success();
        }
    }

    public void Success()
    {
        // OnClose destroys the mono, so nothing after this line may touch mono.
        OnClose();
        GameEventManager.Instance.AddItem(data.ID);
    }

    public void Invoke_Cancle(object obj)
    {
        closeCallback?.Invoke();
        OnClose();
    }

    public override void OnClose()
    {
        base.OnClose();
        Object.Destroy(mono.gameObject);
        mono = null;
    }
}
