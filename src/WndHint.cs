using static TimerSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short toast that closes itself after a 1000-unit timer.
/// </summary>
public class WndHint : BaseWndSingleton<WndHint, WndHintMono>
{
    TimerBase _thisTimer;

    public override void OnDestroy()
    {
        base.OnDestroy();
        WndHint.Instance = null;
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // Any previous timer is removed first so a stale timer handle is never kept.
        if (_thisTimer != null)
        {
            Inst.Remove(_thisTimer);
        }
        _thisTimer = null;
        _thisTimer = Inst.AddTimer(1000, () =>
        {
            OnClose();
        });
    }

    public override void OnClose()
    {
        base.OnClose();
        if (_thisTimer != null)
        {
            Inst.Remove(_thisTimer);
        }
    }

    public void Show(int languageId)
    {
        CommonFunction.SetTxt(mono.txtMessage, languageId);
        this.OnOpen();
    }

    public void Show(string _msg)
    {
        CommonFunction.SetTxt(mono.txtMessage, _msg);
        this.OnOpen();
    }
}
