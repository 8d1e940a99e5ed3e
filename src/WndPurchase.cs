using TMPro;
using UnityEngine;
using UnityEngine.UI;

// 购买中心界面（商城）
public class WndPurchase : MonoBehaviour
{
    [Space]
    public WndItemPurchaseDiamond purchaseItem1;
    public WndItemPurchaseDiamond purchaseItem2;
    public WndItemPurchaseDiamond purchaseItem3;
    public WndItemPurchaseDiamond purchaseItem4;
    public WndItemPurchaseDiamond purchaseItem5;
    public WndItemPurchaseDiamond purchaseItem6;

    [Space]
    public WndItemPurchaseNewbieGift purchaseGift;

    [Space]
    public GameObject objParentFly;

    public TextMeshProUGUI txtGold;
    public TextMeshProUGUI txtDiamond;

    [Space]
    public GameObject btnClose;
    private bool hasInit = false;

    /// <summary>
    /// The listener is added in Awake and removed in OnDestroy, so currency text follows
    /// RefreshCurrency messages even while the shop is hidden.
    /// </summary>
    private void Awake()
    {
        CommonFunction.SetButtonClick(btnClose, OnClose);
        Messenger.AddListener("RefreshCurrency", SetCurrencyCT);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener("RefreshCurrency", SetCurrencyCT);
    }

    /// <summary>
    /// Pack data is fixed here and applied once, on the first open.
    /// </summary>
    void OnInit()
    {
        purchaseItem1.SetData("gem01", 2141, 6, 80);
        purchaseItem2.SetData("gem02", 2142, 30, 500);
        purchaseItem3.SetData("gem03", 2143, 68, 1200);
        purchaseItem4.SetData("gem04", 2144, 128, 2500);
        purchaseItem5.SetData("gem05", 2145, 328, 6500);
        purchaseItem6.SetData("gem06", 2146, 648, 14000);
        purchaseGift.SetData("gift01", 12, 300, 10000, 5);
    }

    /// <summary>
    /// Initialises lazily on the first open. Currency text is refreshed on every open because
    /// balances can change while the shop is closed.
    /// </summary>
    public void OnOpen()
    {
        if (!hasInit)
        {
            OnInit();
            hasInit = true;
        }
        SetCurrencyCT();
        gameObject.SetActive(true);
    }

    void OnClose(object obj)
    {
        gameObject.SetActive(false);
    }

    public void SetCurrencyCT()
    {
        txtDiamond.SetTxt(BasePrefData<PlayerData>.Instance.Diamond.ToString());
        txtGold.SetTxt(BasePrefData<PlayerData>.Instance.Gold.ToString());
    }
}
