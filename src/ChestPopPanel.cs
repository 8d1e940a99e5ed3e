using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

/// <summary>
/// 宝箱弹窗界面
/// </summary>
public class ChestPopPanel : MonoBehaviour
{
    /// <summary>
    /// 奖励金币文本
    /// </summary>
    [Space(20)]
    public TextMeshProUGUI RewardCoinNum;
    
    /// <summary>
    /// 宝箱根节点
    /// </summary>
    public GameObject ChestRoot;
    
    /// <summary>
    /// 宝箱事例
    /// </summary>
    private GameObject chestObj;

    /// <summary>
    /// 宝箱名称
    /// </summary>
    public TextMeshProUGUI TxtChestName;
    
    /// <summary>
    /// 转换卡片数文本
    /// </summary>
    [Space(20)]
    public TextMeshProUGUI TxtChangeDesc;
    
    /// <summary>
    /// 奖励金币数
    /// </summary>
    [Space(20)]
    public TextMeshProUGUI RewardCoinNumber;
    
    /// <summary>
    /// 奖励卡牌数
    /// </summary>
    public TextMeshProUGUI RewardCardNumber;
    
    /// <summary>
    /// 紫色卡牌
    /// </summary>
    [Space(20)]
    public GameObject ContainCard1;
    
    /// <summary>
    /// 紫色卡牌数量
    /// </summary>
    public TextMeshProUGUI TxtCardNum1;
    
    /// <summary>
    /// 紫色卡牌描述
    /// </summary>
    public TextMeshProUGUI TxtCardNumDesc1;
    
    /// <summary>
    /// 橙色卡牌
    /// </summary>
    public GameObject ContainCard2;
    
    /// <summary>
    /// 橙色卡牌数量
    /// </summary>
    public TextMeshProUGUI TxtCardNum2;
    
    /// <summary>
    /// 橙色卡牌描述
    /// </summary>
    public TextMeshProUGUI TxtCardNumDesc2;
    
    /// <summary>
    /// 金色卡牌
    /// </summary>
    public GameObject ContainCard3;
    
    /// <summary>
    /// 金色卡牌数量
    /// </summary>
    public TextMeshProUGUI TxtCardNum3;
    
    /// <summary>
    /// 金色卡牌描述
    /// </summary>
    public TextMeshProUGUI TxtCardNumDesc3;
    
    /// <summary>
    /// 容器
    /// </summary>
    public RectTransform ContainRoot;

    /// <summary>
    /// 容器
    /// </summary>
    public GameObject MaybeContainRoot;
    
    public TextMeshProUGUI MaybeTxtCardNum3;
    public TextMeshProUGUI MaybeTxtCardNumDesc3;
    
    /// <summary>
    /// 消费文本
    /// </summary>
    [Space(20)]
    public TextMeshProUGUI TxtCost;
    
    /// <summary>
    /// 购买按钮
    /// </summary>
    public GameObject Btn;
    
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject CloseBtn;
    
    /// <summary>
    /// 宝箱配置表
    /// </summary>
    private ShopChestConfigData data;
    
    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool inited;

    /// <summary>
    /// 打开
    /// </summary>
    /// <param name="data"></param>
    public void Open(ShopChestConfigData data)
    {
        // Activation comes before Init and RefreshUI, so the panel is live when its buttons are
        // bound and its fields are filled.
        gameObject.SetActive(true);
        this.data = data;
        Init();
        RefreshUI();
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs its body only on the first Open; a second binding would make one click buy twice.
    /// </summary>
    private void Init()
    {
        if (inited)
        {
            return;
        }

        inited = true;
        CommonFunction.SetButtonClick(this.Btn, this.Invoke_Click);
        CommonFunction.SetButtonClick(this.CloseBtn, this.Invoke_Close);
    }

    public void RefreshUI()
    {
        // Destroys the chest model from the last Open, so each refresh holds at most one instance
        // under ChestRoot.
        Clear();
        RewardCoinNum.text = data.RewardCoinNum.ToString();
        // The prefab path is built from ChestId, so a chest with id 2 loads "Prefab/UI/Chest2".
        var goPrefab = Loader.Get<GameObject>("Prefab/UI/Chest" + data.ChestId);
        chestObj = GameObject.Instantiate(goPrefab);
        chestObj.transform.SetParent(ChestRoot.transform);
        chestObj.transform.localPosition = Vector3.zero;
        chestObj.transform.localScale = Vector3.one;
        CommonFunction.SetTxt(TxtChestName, data.Name);
        TxtChangeDesc.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40021), 
            data.ChangeCardCount);
        RewardCoinNumber.text = data.RewardCoinNum.ToString();
        int totalCount = 0;
        // QualityCount holds entries split by '|', each entry a quality and a count; "3_2|4_1"
        // gives two quality-3 cards and one quality-4 card, so the total is 3.
        var qualitys = data.QualityCount.Split('|');
        ContainCard1.SetActive(false);
        ContainCard2.SetActive(false);
        foreach (var quality in qualitys)
        {
            var quailtyCount = ValueParseTool.ToIntList(quality, '_');
            // Only qualities 3 and 4 have slots here; other qualities still add to totalCount but
            // get no slot of their own.
            if (quailtyCount[0] == 3)
            {
                ContainCard1.SetActive(true);
                TxtCardNum1.text = quailtyCount[1].ToString();
                TxtCardNumDesc1.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40024), CommonFunction.GetQualityStr(quailtyCount[0]));
            }
            else if (quailtyCount[0] == 4)
            {
                ContainCard2.SetActive(true);
                TxtCardNum2.text = quailtyCount[1].ToString();
                TxtCardNumDesc2.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40024), CommonFunction.GetQualityStr(quailtyCount[0]));
            }
            totalCount += quailtyCount[1];
        }

        RewardCardNumber.text = totalCount.ToString();
        // BestRate of zero or below hides every quality-5 slot and keeps the wide container width.
        if (data.BestRate <= 0)
        {
            ContainRoot.sizeDelta = new Vector2(915.5f,ContainRoot.sizeDelta.y);
            ContainCard3.SetActive(false);
            MaybeContainRoot.gameObject.SetActive(false);
        }
        else if (data.BestRate >= 100)
        {
            ContainRoot.sizeDelta = new Vector2(915.5f,ContainRoot.sizeDelta.y);
            ContainCard3.gameObject.SetActive(true);
            MaybeContainRoot.gameObject.SetActive(false);
            TxtCardNum3.text = 1.ToString();
            TxtCardNumDesc3.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40024), CommonFunction.GetQualityStr(5));
        }
        else
        {
            ContainRoot.sizeDelta = new Vector2(586f,ContainRoot.sizeDelta.y);
            ContainCard3.gameObject.SetActive(false);
            MaybeContainRoot.gameObject.SetActive(true);
            MaybeTxtCardNum3.text = 1.ToString();
            MaybeTxtCardNumDesc3.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40024), CommonFunction.GetQualityStr(5));
        }
        TxtCost.text = data.CostDiamond.ToString();
        // The red price text only warns; Invoke_Click repeats the same check before any purchase
        // goes ahead.
        if (BasePrefData<PlayerData>.Instance.Diamond < data.CostDiamond)
        {
            TxtCost.color = Color.red;
        }
        else
        {
            TxtCost.color = Color.white;
        }
    }

    private void Invoke_Click(object obj)
    {
        if (BasePrefData<PlayerData>.Instance.Diamond < data.CostDiamond)
        {
            Debug.LogError("货币不足");
            AudioManager.Instance.PlaySound(AudioManager.Sound_Fail);
            return;
        }
        AudioManager.Instance.PlaySound(AudioManager.Sound_Ok);
        // This popup closes before the open panel starts, so the two never show together.
        this.Close();
        MgrMainUI.Ins.ChestOpenPanel.Open(data,data.Mark);
        TapDBManager.Instance.OnEvent("商城宝箱购买",new Dictionary<string, object>(){{"名称",data.Mark}});
    }

    private void Invoke_Close(object obj)
    {
        this.Close();
    }

    private void Clear()
    {
        if (chestObj != null)
        {
            GameObject.Destroy(chestObj.gameObject);
            chestObj = null;
        }
    }
}
