using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// One daily deal entry: the item, its price in gold or gems, and its bought state.
/// </summary>
public class WndItemDailyGoods : MonoBehaviour {
    public TextMeshProUGUI txtName;
    public Image imgQuality;
    public Image imgIcon;
    /// <summary>
    /// Marks the item as an equipment material.
    /// </summary>
    public Image imgType; // 装备材料
    public TextMeshProUGUI txtNum;

    public GameObject goBuy;
    public Image imgCost;
    public TextMeshProUGUI txtCost;

    public GameObject goPurchased;
    public TextMeshProUGUI txtPurchased;

    public DailyShopData.Info Data { get;private set; }
    
    public EquipData Equip { get; private set; }

    /// <summary>
    /// 物品单价类型 true金币 false钻石
    /// </summary>
    public bool UseGold { get; private set; }

    /// <summary>
    /// 物品单价
    /// </summary>
    public int Cost { get; private set; }

    /// <summary>
    /// 总数量
    /// </summary>
    public int Num { get; private set; }

    private void Awake() {
    }
}
