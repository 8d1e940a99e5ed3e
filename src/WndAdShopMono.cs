using UnityEngine;
using TMPro;

public class WndAdShopMono : BaseMono
{
    public GameObject Root;// 主界面

    public GameObject goClose;

    [Space]
    public TextMeshProUGUI txtTitleDiamond; // "充值" 本地化
    public WndItemTreasureChestMono chestDiamond;// 宝箱

    [Space]
    public GameObject goDiamondGrid;
    public WndItemPurchaseDiamond purchaseItem1;
    public WndItemPurchaseDiamond purchaseItem2;
    public WndItemPurchaseDiamond purchaseItem3;
    public WndItemPurchaseDiamond purchaseItem4;
    public WndItemPurchaseDiamond purchaseItem5;
    public WndItemPurchaseDiamond purchaseItem6;

    [Space]
    public ChestPanel ChestPanel;
    public WndItemChest WndItemChest;
    public GameObject goChestIAP;
    public WndItemTreasureChestMono chestNormalIAP;
    public WndItemTreasureChestMono chestEpicIAP;
    public WndItemTreasureChestMono chestEpicIAP_Ten;
    public TMPro.TextMeshProUGUI txtOriginal;

    [Space]
    public TextMeshProUGUI txtTitleGold; // "金币" 本地化
    public WndItemDiamond2GoldMono goldItem1;
    public WndItemDiamond2GoldMono goldItem2;
    public WndItemDiamond2GoldMono goldItem3;
    
    [Space]
    public WndItemPurchaseNewbieGift purchaseGift; // 新人礼包
    
    [Space]
    public WndItemDailyShop dailyShop; // 每日商店

    public UnityEngine.UI.ScrollRect    ScrollRect; //  最外面的滚动界面
    
    public RectTransform                ViewPort;   // content父物件

    public RectTransform                Content;    // 用来设置大小，是父到子的关系
    
    public RectTransform                GoldPanel;  // 只提供位置信息
    
    public ScrollRepeater ScrollRepeater;

    /// <summary>
    /// Opening through this path runs the window's OnOpen, then registers the drag repeater for the
    /// scroll view.
    /// </summary>
    public override void OpenAsMdiWnd() {

        BaseWndSingleton<WndAdShop, WndAdShopMono>.Instance.OnOpen();

        ScrollRepeater = global::ScrollRepeater.RegistOnDrag(this, true);
    }
}
