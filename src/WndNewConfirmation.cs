using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;


public class WndNewConfirmation : BaseWndSingleton<WndNewConfirmation, WndNewConfirmationMono>
{

    public Callback _clickOK;
    public override void OnDestroy()
    {
        base.OnDestroy();
    }
    public override void OnInit(WndNewConfirmationMono _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnYes, OnClickOK);
        CommonFunction.SetButtonClick(mono.btnCancel, OnClickClose);
    }

    public override void OnOpen()
    {
        AudioManager.Instance.PlaySound(AudioManager.Sound_Click);
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    private void OnClickClose(object obj)
    {
        OnClose();
    }

    private void OnClickOK(object obj)
    {
        AudioManager.Instance.PlaySound(AudioManager.Sound_Click);
        // OK does nothing without a callback; with one, the callback is cleared after it runs so a
        // second click cannot run it again, and then the window closes.
        if (_clickOK != null)
        {
            _clickOK();
            _clickOK = null;
            OnClose();
        }
    }

    /// <summary>
    /// The button labels are set on every Show, before the window opens.
    /// </summary>
    public void Show(string content, Callback ClickOk)
    {
		CommonFunction.SetTxt(mono.txtYes_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1201));
		CommonFunction.SetTxt(mono.txtCancel_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1202));
		CommonFunction.SetTxt(mono.txtMessage, content);
        _clickOK = ClickOk;
        OnOpen();
    }
}

public class WndNewConfirmationMono : BaseMono
{

    public TextMeshProUGUI txtMessage;
    public GameObject btnYes;
    public GameObject btnCancel;
	public TextMeshProUGUI txtYes_Language;
	public TextMeshProUGUI txtCancel_Language;

}
