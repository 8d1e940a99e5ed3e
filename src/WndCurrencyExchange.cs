using UnityEngine;
using System;

public class WndCurrencyExchange : BaseWndSingleton<WndCurrencyExchange, WndCurrencyExchangeMono>
{
    private int cost = 0;
    private Action callback = null;

    public override void OnInit(WndCurrencyExchangeMono wnd)
    {
        base.OnInit(wnd);

        CommonFunction.SetButtonClick(mono.btnClose, e => OnClose());
        CommonFunction.SetButtonClick(mono.btnExchange, ExchangeOnClick);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        CommonFunction.SetTxt(mono.txtTitle, 2166);
        CommonFunction.SetTxt(mono.txtDesc, 2167);
    }

    public void Show(int diamond, Action cb)
    {
        cost = diamond;
        callback = cb;

        mono.txtCost.text = cost.ToString();
        // The cost turns red when the player cannot afford it, but the button stays active and the
        // check is made again on click.
        mono.txtCost.color = PlayerData.Instance.Diamond >= cost ? Color.white : CommonFunction.colorRed;

        OnOpen();
    }

    private void ExchangeOnClick(object obj)
    {
        if(PlayerData.Instance.Diamond >= cost)
        {
            CommonFunction.ProcessingPlayerCT(cost, false, Vector3.zero, () =>
            {
                // Gold given is Diamond2Gold times the diamonds spent, and it is saved right away.
                PlayerData.Instance.Gold += CommonFunction.Diamond2Gold * cost;
                PlayerData.Instance.Save(false);

                OnClose();
                // The window closes before the callback runs, so the callback can open another
                // window.
                if (callback != null) callback();
            },true,"WndItemPurchaseNewbieGift");
        }
        else
            WndHint.Instance.Show(1010);
    }
}

public class WndCurrencyExchangeMono : BaseMono
{
    public GameObject btnClose;


    public TMPro.TextMeshProUGUI txtTitle;
    public TMPro.TextMeshProUGUI txtDesc;
    public GameObject btnExchange;
    public TMPro.TextMeshProUGUI txtCost;
}
