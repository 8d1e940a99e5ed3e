using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using System.Linq;
using UnityEngine.UI;

//普通创角的宝箱、活动的宝箱都会用到的奖励UI
public class NewChestPanel : MonoBehaviour
{
    [Header("COIN")]
    public GameObject CoinRoot;
    public TextMeshProUGUI TextCoin;
    [Header("CARD_ALL")]
    public GameObject CardAllRoot;
    public TextMeshProUGUI TextCardAll;
    [Header("CARD_LEAST")]
    public GameObject CardLeastRoot;
    public TextMeshProUGUI TextCardLeast;
    public TextMeshProUGUI TextCardLeast2;
    [Header("CARD_EQUAL")]
    public GameObject CardEqualRoot;
    public TextMeshProUGUI TextCardEqual;
    public TextMeshProUGUI TextCardEqual2;

    private List<NewChestData> datas;

    public List<string> cardInfoParams = new List<string>();

    /// <summary>
    /// Places the popup at worldPos, resets local z to 0, and raises it 166 units.
    /// </summary>
    public void Open(RewardData data, Vector3 worldPos)
    {
        this.transform.position = worldPos;
        this.transform.localPosition = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, 0) + new Vector3(0, 166, 0);
        this.gameObject.SetActive(true);
        cardInfoParams.Clear();
        datas = NewChestData.ParseSome(data.RewardParam);
        RefreshUI();
    }

    /// <summary>
    /// Any left mouse press hides the popup, including the press that opened it if Open ran on the
    /// same frame.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            this.gameObject.SetActive(false);
        }
    }

    private void RefreshUI()
    {
        if (datas==null)
        {
            return;
        }
        //先处理金币指令
        var listCoin = datas.FindAll(i => i.RewardType != RewardType.Card);
        if (listCoin==null || listCoin.Count<=0)
        {
            this.CoinRoot.SetActive(false);
        }
        else
        {
            this.CoinRoot.SetActive(true);
            var equal = listCoin.FindAll(i => i.Relation == "EQUAL");
            if (equal!=null && equal.Count>0)
            {
                TextCoin.text = equal[0].Num.ToString();
            }
            else
            {
                // With no EQUAL entry, both LEAST and MOST must exist, otherwise least or most is
                // null here.
                var least = listCoin.Find(i => i.Relation == "LEAST");
                var most = listCoin.Find(i => i.Relation == "MOST");
                TextCoin.text = least.Num.ToString() + "~" + most.Num.ToString();
            }
        }
        //再处理卡片指令
        var listCard = datas.FindAll(i => i.RewardType == RewardType.Card);
        this.CardAllRoot.SetActive(false);
        this.CardLeastRoot.SetActive(false);
        this.CardEqualRoot.SetActive(false);
        // Later cards overwrite the texts of earlier ones, so the last matching entry of each kind
        // is what shows.
        for (int i = 0; i < listCard.Count; i++)
        {
            // Quality 2 or lower goes to the plain count. Higher quality also shows the quality
            // line from language entry 40024.
            if (listCard[i].Relation == "EQUAL" && listCard[i].Quality <= 2)
            {
                CardAllRoot.SetActive(true);
                CardEqualRoot.SetActive(false);
                TextCardAll.text = "X" + listCard[i].Num.ToString();
                TextCardAll.color = CommonFunction.GetQualityColor(listCard[i].Quality);
            }
            else if (listCard[i].Relation == "EQUAL" && listCard[i].Quality > 2)
            {
                CardAllRoot.SetActive(false);
                CardEqualRoot.SetActive(true);
                TextCardEqual.text = "X" + listCard[i].Num.ToString();
                TextCardEqual.color = CommonFunction.GetQualityColor(listCard[i].Quality);
                TextCardEqual2.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40024), CommonFunction.GetQualityStr(listCard[i].Quality));
            }
            else if (listCard[i].Relation == "LEAST")
            {
                CardLeastRoot.SetActive(true);
                TextCardLeast.text = "X" + listCard[i].Num.ToString();
                TextCardLeast.color = CommonFunction.GetQualityColor(listCard[i].Quality);
                TextCardLeast2.text = String.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40024), CommonFunction.GetQualityStr(listCard[i].Quality));
            }
        }
    }
    
}
