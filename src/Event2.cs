using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Map event panel that offers up to three items, each bought with diamonds (equipment) or gold
/// (material). When gold is short it offers a diamond-for-gold exchange.
/// </summary>
public class Event2 : EventBase
{
    [Space] public Event2Item Btn1;

    public Event2Item Btn2;

    public Event2Item Btn3;

    public GameObject BtnClose;

    //Confirm
    [Space] public GameObject goConfirm;

    public GameObject btnCloseConfirm;
    public Event2Item itemConfirm;

    //Exchange
    [Space] public GameObject goExchange;

    //ExchangeTitle
    public TextMeshProUGUI txtTitleExchange;

    //ExchangeDesc
    public TextMeshProUGUI txtDescExchange;


    public GameObject goBtnExchange;
    public TextMeshProUGUI txtCostExchange;
    public GameObject btnCloseExchange;
    /// <summary>
    /// The offer last clicked. The confirm dialog and the buy handler both act on this one.
    /// </summary>
    private Event2Item currentItem;
    /// <summary>
    /// Diamond price of the open exchange, set by ShowExchangeUI and read again on click and on
    /// Refresh.
    /// </summary>
    private int cost;

    private void Awake()
    {
        CommonFunction.SetButtonClick(BtnClose, (obj) => { Close(); });

        CommonFunction.SetButtonClick(btnCloseConfirm, (obj) => { SetConfirmActive(false); });

        CommonFunction.SetButtonClick(btnCloseExchange, (obj) => { goExchange.SetActive(false); });

        CommonFunction.SetButtonClick(goBtnExchange, ExchangeOnClick);
    }

    public override void Init(MapEventPanel wndEvent, MapEventData dt)
    {
        base.Init(wndEvent, dt);
        Btn1.SetData(dt.EventItem1, ItemOnClick);
        Btn2.SetData(dt.EventItem2, ItemOnClick);
        Btn3.SetData(dt.EventItem3, ItemOnClick);
    }

    public override void Refresh()
    {
        base.Refresh();
        Btn1.RefreshItem();
        Btn2.RefreshItem();
        Btn3.RefreshItem();

        // Recolours only the dialogs that are showing, so the price turns white once the player
        // can afford it.
        if (goExchange && goExchange.activeSelf)
        {
            txtCostExchange.color =
                BasePrefData<PlayerData>.Instance.Diamond >= cost ? Color.white : CommonFunction.colorRed;
        }

        if (goConfirm && goConfirm.activeSelf)
        {
            itemConfirm.RefreshItem();
        }
    }

    public override void Close()
    {
        base.Close();
        _wndEvent.Close();
        SetConfirmActive(false);
        SetExchangeActive(false);
    }

    /// <summary>
    /// The clicked offer is copied into the confirm view. The purchase happens only when that
    /// view's button is pressed.
    /// </summary>
    private void ItemOnClick(object item)
    {
        currentItem = item as Event2Item;
        itemConfirm.SetData(currentItem.Event, BuyOnClick);
        SetConfirmActive(true);
    }

    private void BuyOnClick(object item)
    {
        var myEvent = currentItem.Event;
        // Only the first action decides the currency: Equip costs diamonds, Material costs gold.
        // Any other type does nothing.
        if (myEvent.Action[0] == MapEventData.ActionType.Equip)
        {
            var needDiamond = (int) myEvent.ChoiceFormat[0];
            var has = BasePrefData<PlayerData>.Instance.Diamond >= needDiamond;
            if (has)
            {
                // The item is marked bought only inside the callback, so it stays buyable if the
                // spend is not completed.
                CommonFunction.ProcessingPlayerCT(needDiamond, false, Vector3.zero,
                    () =>
                    {
                        currentItem.SetPurchased();
                        Btn1.RefreshButton();
                        Btn2.RefreshButton();
                        Btn3.RefreshButton();

                        SetConfirmActive(false);
                    });
            }
            else
            {
                BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(1010);
            }
        }
        else if (myEvent.Action[0] == MapEventData.ActionType.Material)
        {
            var needGold = (int) myEvent.ChoiceFormat[0];
            var has = BasePrefData<PlayerData>.Instance.Gold >= needGold;
            if (has)
            {
                CommonFunction.ProcessingPlayerGold(needGold, false, Vector3.zero,
                    () =>
                    {
                        // Material grants Value[0] in the amount DescFormat[0]. The Equip branch
                        // grants nothing here.
                        CommonFunction.ProcessingPlayerItem(myEvent.Value[0], (int) myEvent.DescFormat[0]);
                        currentItem.SetPurchased();
                        Btn1.RefreshButton();
                        Btn2.RefreshButton();
                        Btn3.RefreshButton();

                        SetConfirmActive(false);
                    });
            }
            else
            {
                // Exchange just the missing gold, rounded up to whole diamonds. Example: missing
                // 250 at 100 gold per diamond gives 3 diamonds.
                var gold = needGold - BasePrefData<PlayerData>.Instance.Gold;
                ShowExchangeUI(Mathf.CeilToInt(gold / (float) CommonFunction.Diamond2Gold));
            }
        }
    }

    /// <summary>
    /// Opens the exchange dialog for the given diamond count. The price is red when the player
    /// cannot afford it.
    /// </summary>
    private void ShowExchangeUI(int diamond)
    {
        cost = diamond;

        // txtTitleExchange: 2166
        CommonFunction.SetTxt(txtTitleExchange, 2166);
        // txtDescExchange: 2167
        CommonFunction.SetTxt(txtDescExchange, 2167);
        txtCostExchange.text = cost.ToString();
        txtCostExchange.color =
            BasePrefData<PlayerData>.Instance.Diamond >= cost ? Color.white : CommonFunction.colorRed;

        SetExchangeActive(true);
    }

    /// <summary>
    /// Gold is added only after the diamonds are spent, at Diamond2Gold per diamond. The item still
    /// has to be bought in a separate step.
    /// </summary>
    private void ExchangeOnClick(object obj)
    {
        if (BasePrefData<PlayerData>.Instance.Diamond >= cost)
        {
            CommonFunction.ProcessingPlayerCT(
                cost, false, Vector3.zero,
                () =>
                {
                    BasePrefData<PlayerData>.Instance.Gold += CommonFunction.Diamond2Gold * cost;

                    SetExchangeActive(false);
                    Btn1.RefreshButton();
                    Btn2.RefreshButton();
                    Btn3.RefreshButton();
                    // Refreshes the confirm view too, because its price colour depends on the gold
                    // just received.
                    itemConfirm.RefreshButton();
                });
        }
        else
        {
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(1010);
        }
    }

    private void SetConfirmActive(bool value)
    {
        if (goConfirm)
        {
            goConfirm.SetActive(value);
        }
    }

    private void SetExchangeActive(bool value)
    {
        if (goExchange)
        {
            goExchange.SetActive(value);
        }
    }
}
