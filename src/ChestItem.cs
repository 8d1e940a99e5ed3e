using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//这个类：描述商店的宝箱的item对象
public class ChestItem : MonoBehaviour
{
    public GameObject Btn;
    public TextMeshProUGUI RewardCoin;
    public GameObject ChestRoot;
    private GameObject chestObj;
    public TextMeshProUGUI Cost;
    
    protected ShopChestConfigData data;

    /// <summary>
    /// Init runs again on every SetData, so the click handler is set again each time.
    /// </summary>
    public void SetData(ShopChestConfigData data)
    {
        this.data = data;
        Init();
        RefreshUI();
    }
    
    private void Init()
    {
        CommonFunction.SetButtonClick(Btn, Invoke_Click);
    }

    public void RefreshUI()
    {
        RewardCoin.text = data.RewardCoinNum.ToString();
        //创建Chest
        if (chestObj != null)
        {
            UnityEngine.Object.Destroy(chestObj);
            chestObj = null;
        }

        chestObj = UnityEngine.Object.Instantiate(Loader.Get<GameObject>("Prefab/UI/Chest" + data.ChestId));
        chestObj.transform.SetParent(ChestRoot.transform);
        chestObj.transform.localPosition = Vector3.zero;
        chestObj.transform.localScale = Vector3.one;

        Cost.text = data.CostDiamond.ToString();
    }

    private void Invoke_Click(object obj)
    {
        BaseWndSingleton<WndAdShop, WndAdShopMono>.Instance.ChestPopPanel.Open(data);
    }
}
