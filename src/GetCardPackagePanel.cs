using System;
using UnityEngine;
using UnityEngine.UI;
using Valnotia.Timer;
using Newtonsoft.Json;
using TMPro;
using System.Collections.Generic;

/// <summary>
/// 获取卡包
/// </summary>
public class GetCardPackagePanel : MonoBehaviour
{
    /// <summary>
    /// 购买按钮
    /// </summary>
    public GameObject BtnPurchase;
    
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public GameObject BtnClose;
    
    /// <summary>
    /// 已购买满
    /// </summary>
    public GameObject PurchasedFlag;
    
    /// <summary>
    /// 标题文本
    /// </summary>
    public TextMeshProUGUI txtTitle;

    /// <summary>
    /// 卡牌名字
    /// </summary>
    public TextMeshProUGUI txtName;

    /// <summary>
    /// 卡牌预制体
    /// </summary>
    public CardPackageItem cardPref;

    /// <summary>
    /// 滑块根节点
    /// </summary>
    public RectTransform SliderCardRoot;

    /// <summary>
    /// 一张卡的星级经验滑块
    /// </summary>
    private SliderCard SliderCard;

    /// <summary>
    /// 奖励
    /// </summary>
    public RectTransform ItemRoot;

    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool inited;

    /// <summary>
    /// 是否购买
    /// </summary>
    private bool purchased;

    /// <summary>
    /// quality is assigned only for skill cards and keeps its last value when a monster is opened.
    /// </summary>
    private MonsterData monsterData;
    private SkillConfigData skillData;
    private int quality;
    private string cardName;
    private int cardId;
    private int number;
    private int cost;
    private Action purchaseSuccess;
    private List<CardPackageItem> items = new List<CardPackageItem>();

    private string mark;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        if (inited)
        {
            return;
        }

        inited = true;
        this.cardPref.gameObject.SetActive(false);
        this.SliderCard = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/SliderCard")).GetComponent<SliderCard>();
        this.SliderCard.transform.SetParent(this.SliderCardRoot);
        this.SliderCard.transform.localPosition = Vector3.zero;
        // The scale is uneven on purpose so the shared bar prefab fills this panel's root.
        this.SliderCard.transform.localScale = new Vector3(1.15f,1.45f,1.45f);
        CommonFunction.SetButtonClick(this.BtnPurchase, this.Invoke_Click);
        CommonFunction.SetButtonClick(this.BtnClose, this.Invoke_Close);
    }

    public void ClearItems()
    {
        for (int i = 0; i < items.Count; i++)
        {
            GameObject.Destroy(items[i].gameObject);
        }
        items.Clear();
    }

    /// <summary>
    /// Before buying, one item is made per card and only the last carries the count; unbought items
    /// get -1. After buying, one item with count 0 is made.
    /// </summary>
    public void CreateItems(int cardId, int num)
    {
        if (!purchased)
        {
            for (int i = 0; i < num; i++)
            {
                if (i == num - 1)
                {
                    CreateItem(cardId, num);
                }
                else
                {
                    CreateItem(cardId, -1);
                }
            }
        }
        else
        {
            CreateItem(cardId, 0);
        }
    }

    public CardPackageItem CreateItem(int cardId, int num)
    {
        CardPackageItem item = GameObject.Instantiate(cardPref.gameObject).GetComponent<CardPackageItem>();
        item.transform.SetParent(ItemRoot);
        item.transform.localScale = Vector3.one;
        item.transform.localPosition = Vector3.zero;
        item.gameObject.SetActive(true);
        item.SetData(cardId, num);
        items.Add(item);
        return item;
    }
    
    /// <summary>
    /// 打开动画
    /// </summary>
    /// <param name="cardId"></param>
    /// <param name="num"></param>
    /// <param name="cost"></param>
    /// <param name="purchased"></param>
    /// <param name="purchaseSuccess"></param>
    public void Open(int cardId, int num, int cost,bool purchased, Action purchaseSuccess,string mark)
    {
        gameObject.SetActive(true);
        Init();
        this.mark = mark;
        this.purchased = purchased;
        this.cardId = cardId;
        this.number = num;
        this.cost = cost;
        this.purchaseSuccess = purchaseSuccess;
        // Card ids above 10000 are skills and the rest are monsters, the same split
        // ChestRewardPanel uses.
        if (cardId > 10000)
        {
            skillData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(cardId);
            quality = skillData.Quality;
            cardName = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(skillData.NameKey);
        }
        else
        {
            monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(cardId);
            cardName = monsterData.LocalName;
        }
        UpdateUI();
    }

    private void UpdateUI()
    {
        ClearItems();
        CreateItems(cardId, number);
        txtTitle.text = cardName;
        txtName.text = cardName;
        var info = BasePrefData<CardData>.Instance.Get(cardId);
        SliderCard.SetData(cardId, info.Lv, info.Num);
        if (purchased)
        {
            PurchasedFlag.gameObject.SetActive(true);
            this.BtnPurchase.gameObject.SetActive(false);
        }
        else
        {
            PurchasedFlag.gameObject.SetActive(false);
            this.BtnPurchase.gameObject.SetActive(true);
        }
    }

    public void Purchase(int addNum,int costNum,Action purchaseSuccess)
    {
        if(!CommonFunction.CanBuyByGD(costNum))
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Fail);
            // The gold shortfall becomes diamonds rounded up; a shortfall of 250 with a rate of
            // 100 gold per diamond asks for 3.
            var addGoldNum = costNum - BasePrefData<PlayerData>.Instance.Gold;
            var needDiamondNum =
                Mathf.CeilToInt((float) addGoldNum / (float) CommonFunction.Diamond2Gold);
            BaseWndSingleton<WndCurrencyExchange,WndCurrencyExchangeMono>.Instance.Show(needDiamondNum,()=>{
                CommonFunction.ProcessingPlayerGold(costNum,false,transform == null? Vector3.zero : transform.position,()=>
                {
                    Success();
                },mark);
            });
        }
        else
        {
            AudioManager.Instance.PlaySound(AudioManager.Sound_Ok);
            CommonFunction.ProcessingPlayerGold(costNum,false,transform == null? Vector3.zero : transform.position,()=>
            {
                Success();
            },mark);
        }
    }

    /// <summary>
    /// purchased is set before the animations, so the UpdateUI at their end rebuilds the single
    /// bought item and the purchased flag.
    /// </summary>
    private void Success()
    {
        CommonFunction.AddNewReward(new RewardData()
        {
            RewardType = 9,

            RewardParam = cardId +"_" + number
        },1f,null,this.mark);
        // This call adds `number` copies of cardId as reward type 9 before the count is read back
        // in PlayItemAnims.
        this.purchased = true;
        PlayItemAnims();
        purchaseSuccess?.Invoke();
    }
    
    public void PlayItemAnims()
    {
        var info = BasePrefData<CardData>.Instance.Get(cardId);
        // The card count already includes the new cards, so taking away the item count gives the
        // count before the purchase.
        int oldCount = info.Num - items.Count;
        // Items start from the last index, 0.15 s apart, so item 0 lands last and its callback
        // rebuilds the UI.
        for (int i = items.Count - 1; i >= 0; i--)
        {
            int index = i;
            TimerManager.Instance.Excute((items.Count-1-index) * 0.15f,()=>
            {
                PlayItemAnim(items[index],()=>
                {
                    // Each landing moves the bar up by one; the item at index i sets it to
                    // oldCount plus (items.Count - i).
                    SliderCard.SetDataTo(oldCount + (items.Count-1-index+1),null);
                    if (index == 0)
                    {
                        Debug.LogError("结束" + index);
                        UpdateUI();
                    }
                });
            });
        }
    }
    
    public void PlayItemAnim(CardPackageItem item, Action completeCallback)
    {
        var animMono = item.GetComponent<RewardGoodsAnimMono>();
        if (animMono == null)
        {
            animMono = item.Root.gameObject.AddComponent<RewardGoodsAnimMono>();
            animMono.objs.Add(item.Root.GetComponent<Image>());
        }
        //动画
        animMono.radius = 0;
        animMono.step1TimeLimit = new Vector2(0.25f,0.25f);
        animMono.step2TimeLimit = new Vector2(0.4f,0.4f);
        animMono.AlphaDisappearAnim = true;
        animMono.Trigger(CommonFunction.GetUnvalidVector3(), 
            SliderCardRoot.transform.position, 
            ()=>
            {
                AudioManager.Instance.PlaySound("UISfx_chongzhi");
            },
            ()=>
            {
                completeCallback?.Invoke();
            },
            CommonFunction.GetUnvalidVector3(),new Vector3(0.15f,-0.15f));
    }

    /// <summary>
    /// SliderOver is never passed to the bar in this class.
    /// </summary>
    private void SliderOver()
    {
        UpdateUI();
    }

    private void Invoke_Click(object obj)
    {
        Purchase(number,cost, purchaseSuccess);
    }

    private void Invoke_Close(object obj)
    {
        gameObject.SetActive(false);
    }
}
