using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;

/// <summary>
/// An in-app diamond pack. Diamonds are granted only from the store's purchase callback.
/// </summary>
public class WndItemPurchaseDiamond : MonoBehaviour
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtGet;
    public TextMeshProUGUI txtCost;
    public GameObject goBtn;

    int langTitle;
    int getDiamond;
    string productId;

    void Awake()
    {
        CommonFunction.SetButtonClick(goBtn, PurchaseOnClick);
    }

    private void PurchaseOnClick(object obj)
    {
        UnityIAPManeger.instance.BuyProduct(productId, new Callback(
            () =>
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(transform.position, false);
            CommonFunction.ProcessingPlayerCT(getDiamond, true, Vector3.zero, null, autoAuto: true, transaction: "购买");
        }));
    }

    public void SetData(string product, int title, int cash, int diamond)
    {
        this.productId = product;
        this.langTitle = title;
        this.getDiamond = diamond;

        RefreshLocalText();

        CommonFunction.SetTxt(txtGet, diamond.ToString());
        // The configured cash price is shown as a placeholder until the store has initialized and
        // supplies a localized price.
        CommonFunction.SetTxt(txtCost, "￥" + cash.ToString());

        if (UnityIAPManeger.initializationComplete)
        {
            RefreshCashText();
        }
        else
        {
            // The price refreshes when the store finishes initializing. Each call to SetData
            // before that adds one more handler.
            UnityIAPManeger.instance.OnInitializedCallback += RefreshCashText;
        }
    }

    public void RefreshLocalText()
    {
        CommonFunction.SetTxt(txtTitle, CommonFunction.ClearSpace(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(langTitle)));
    }

    public void RefreshCashText()
    {
        CommonFunction.SetTxt(txtCost, UnityIAPManeger.instance.GetPriceString(productId));
    }
}
