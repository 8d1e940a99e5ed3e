using UnityEngine;
using TMPro;

/// <summary>
/// A one-time starter gift. It is hidden once the PlayerPrefs counter keyed by the product id
/// reaches 1.
/// </summary>
public class WndItemPurchaseNewbieGift : MonoBehaviour
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtDesc;
    public TextMeshProUGUI txtTip;

    public TextMeshProUGUI txtDiamond;
    public TextMeshProUGUI txtGold;
    public TextMeshProUGUI txtReborn;


    public GameObject goBtnPurchase;
    public TextMeshProUGUI txtCost;
    public TextMeshProUGUI txtOriginal;
  
    private int getDiamond;
    private int getGold;
    private int getReborn;
    string productId;

    void Awake()
    {
        CommonFunction.SetButtonClick(goBtnPurchase, PurchaseOnClick);
    }

    private void PurchaseOnClick(object obj)
    {
        UnityIAPManeger.instance.BuyProduct(productId, new Callback(
            () =>
            {
                BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.SetUIFXPos(Vector3.zero, true);
                CommonFunction.ProcessingPlayerCT(getDiamond, true, Vector3.zero, null, autoAuto: true, transaction: "WndItemPurchaseNewbieGift");
                CommonFunction.ProcessingPlayerGold(getGold, true, Vector3.zero, null, "WndItemPurchaseNewbieGift");
                // Free revives are added directly on top of the diamond and gold grants.
                BasePrefData<PlayerData>.Instance.ReviveFree += getReborn;

                // The purchase count is kept under the product id, and SetData reads it back to
                // hide the gift.
                PlayerPrefs.SetInt(productId, PlayerPrefs.GetInt(productId, 0) + 1);
                gameObject.SetActive(false);
            }));
    }

    public void SetData(string product,  int cash, int diamond, int gold, int reborn)
    {
        // This checks for exactly 1, so a count above 1 would show the gift again.
        if (PlayerPrefs.GetInt(product, 0) == 1)
        {
            this.gameObject.SetActive(false);
            return;
        }

        this.productId = product;
        this.getDiamond = diamond;
        this.getGold = gold;
        this.getReborn = reborn;

        RefreshLocalText();

        CommonFunction.SetTxt(txtDiamond, "x" + getDiamond.ToString());
        CommonFunction.SetTxt(txtGold, "x" + getGold.ToString());
        CommonFunction.SetTxt(txtReborn, "x" + getReborn.ToString());
        CommonFunction.SetTxt(txtCost, "￥" + cash.ToString());
        // The struck-through original price is shown as four times the configured price.
        CommonFunction.SetTxt(txtOriginal, string.Format("<s color=@FF0000>{0}</s>", "￥" + (cash * 4).ToString()));

        if (UnityIAPManeger.initializationComplete)
        {
            RefreshCashText();
        }
        else
        {
            UnityIAPManeger.instance.OnInitializedCallback += RefreshCashText;
        }
    }


    public void RefreshLocalText()
    {
        CommonFunction.SetTxt(txtTitle, 2139);
        CommonFunction.SetTxt(txtDesc, 2140, getDiamond, getGold, getReborn);
        CommonFunction.SetTxt(txtTip, 2165);
    }

    public void RefreshCashText()
    {
        CommonFunction.SetTxt(txtCost, UnityIAPManeger.instance.GetPriceString(productId));
        // The store's original price uses the same factor of 4 as the placeholder.
        CommonFunction.SetTxt(txtOriginal, string.Format("<s color=@FF0000>{0}</s>", UnityIAPManeger.instance.GetPriceString(productId, multiply : 4)));
    }

}
