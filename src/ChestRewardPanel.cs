using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// 宝箱打开奖励界面
/// </summary>
public class ChestRewardPanel : MonoBehaviour
{
    /// <summary>
    /// 技能根节点
    /// </summary>
    public GameObject SkillRoot;
    
    /// <summary>
    /// 怪物根节点
    /// </summary>
    public GameObject MonsterRoot;
    
    /// <summary>
    /// 种族图标
    /// </summary>
    public Image ImgRace;
    
    /// <summary>
    /// 职业图标
    /// </summary>
    public Image ImgClass;

    /// <summary>
    /// Bac is not used by the code in this class.
    /// </summary>
    public RectTransform Bac;

    public GameObject Background;
    
    public GameObject Root;

    /// <summary>
    /// 品质框
    /// </summary>
    public Image ImgQuality;

    public Image ImgQuality2;
    
    /// <summary>
    /// 图标
    /// </summary>
    public Image ImgIcon;
    
    /// <summary>
    /// 添加卡牌数量文本
    /// </summary>
    public TextMeshProUGUI TxtAddNum;
    
    /// <summary>
    /// 卡牌名称文本
    /// </summary>
    public TextMeshProUGUI TxtName;
    
    /// <summary>
    /// 卡牌名称文本
    /// </summary>
    public TextMeshProUGUI TxtName2;
    
    /// <summary>
    /// 怪物品质描述文本
    /// </summary>
    public TextMeshProUGUI TxtProperty;

    private RewardType rewardType;
    private int id;
    private long addNum;
    private long curNum;
    private bool inited;
    /// <summary>
    /// 滑动值根节点
    /// </summary>
    public GameObject SliderRoot;
    private SliderGold SliderGold;
    private SliderDiamond SliderDiamond;
    private SliderCard SliderCard;
    private Action callback;
    private bool canClick;
    private bool sliderOver;
    
    /// <summary>
    /// Builds the gold and card bars once and reuses them on every Open; both start hidden and
    /// RefreshUI shows the one it needs.
    /// </summary>
    private void Init()
    {
        if (inited)
        {
            return;
        }
        inited = true;
        var goldPrefab = Loader.Get<GameObject>("Prefab/UI/SliderGold");
        // The gold bar also serves diamond rewards; SliderDiamond is never assigned here.
        SliderGold = GameObject.Instantiate(goldPrefab).GetComponent<SliderGold>();
        SliderGold.transform.SetParent(SliderRoot.transform);
        SliderGold.transform.localScale = Vector3.one;
        SliderGold.transform.localPosition = Vector3.zero;
        var cardPrefab = Loader.Get<GameObject>("Prefab/UI/SliderCard");
        SliderCard = GameObject.Instantiate(cardPrefab).GetComponent<SliderCard>();
        SliderCard.transform.SetParent(SliderRoot.transform);
        SliderCard.transform.localScale = Vector3.one;
        SliderCard.transform.localPosition = Vector3.zero;
        SliderGold.gameObject.SetActive(false);
        SliderCard.gameObject.SetActive(false);
    }

    /// <summary>
    /// curNum is read before RefreshUI, so the bar runs from the current amount to curNum plus
    /// addNum.
    /// </summary>
    public void Open(RewardType rewardType, int id, long addNum,Action callback,Vector3 rootPosition,bool showBackground = false)
    {
        AudioManager.Instance.PlaySound("choujianghuode");
        Init();
        this.callback = callback;
        // Clicks stay blocked until the bar reports it has finished, so the panel cannot be closed
        // partway through.
        canClick = false;
        this.gameObject.SetActive(true);
        this.rewardType = rewardType;
        this.id = id;
        this.addNum = addNum;
        if (this.rewardType == RewardType.Gold)
        {
            curNum = BasePrefData<PlayerData>.Instance.Gold;
        }
        else if(this.rewardType == RewardType.Diamond)
        {
            curNum = BasePrefData<PlayerData>.Instance.Diamond;
        }
        else
        {
            // Any reward that is neither gold nor diamond is treated as a card, with id as the
            // card id.
            curNum = BasePrefData<CardData>.Instance.Get(this.id).Num;
        }
        RefreshUI();
        if (Background)
        {
            Background.SetActive(showBackground);
        }

        if (Root)
        {
            // Root is only moved when it exists, so a layout without Root still opens.
            Root.transform.localPosition = rootPosition;
        }
    }

    private void RefreshUI()
    {
        if (rewardType == RewardType.Gold)
        {
            ImgQuality.enabled = true;
            ImgQuality.SetSprite("Main_Atlas","Topic"+3);
            ImgIcon.SetSprite("ShopIcon_Atlas","Shop_Image_Chest_9");
            ImgIcon.rectTransform.sizeDelta = new Vector2(256, 256);
            ImgIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(256,256);
            TxtAddNum.text = "+" + addNum;
            TxtAddNum.fontSize = 50;
            CommonFunction.SetTxt(TxtName, 2013);
            CommonFunction.SetTxt(TxtName2, 2013);
            TxtProperty.color = Color.white;
            TxtProperty.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40034) + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40033);
            SliderCard.gameObject.SetActive(false);
            SliderGold.gameObject.SetActive(true);
            SliderGold.SetData(RewardType.Gold, BasePrefData<PlayerData>.Instance.Gold);
            SliderGold.SetDataTo(addNum + curNum,SliderOver);
            MonsterRoot.gameObject.SetActive(false);
            SkillRoot.gameObject.SetActive(false);
            ImgQuality2.SetSprite("Main_Atlas",CommonFunction.GetQualityImgName(3));
            ImgQuality2.gameObject.SetActive(true);
        }
        else if (rewardType == RewardType.Diamond)
        {
            ImgQuality.enabled = true;
            ImgQuality.SetSprite("Main_Atlas","Topic"+4);
            ImgQuality2.gameObject.SetActive(true);
            ImgIcon.SetSprite("ShopIcon_Atlas","Shop_Image_Chest_6");
            ImgIcon.GetComponent<RectTransform>().sizeDelta = new Vector2(256,256);
            TxtAddNum.text = "+" + addNum;
            TxtAddNum.fontSize = 50;
            CommonFunction.SetTxt(TxtName, 1054);
            CommonFunction.SetTxt(TxtName2, 1054);
            TxtProperty.color = Color.white;
            TxtProperty.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40034) + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40033);
            SliderCard.gameObject.SetActive(false);
            SliderGold.gameObject.SetActive(true);
            SliderGold.SetData(RewardType.Diamond,BasePrefData<PlayerData>.Instance.Diamond);
            SliderGold.SetDataTo(addNum + curNum,SliderOver);
            MonsterRoot.gameObject.SetActive(false);
            SkillRoot.gameObject.SetActive(false);
            ImgQuality2.SetSprite("Main_Atlas",CommonFunction.GetQualityImgName(4));
            ImgQuality2.gameObject.SetActive(true);
        }
        else
        {
            ImgQuality2.gameObject.SetActive(false);
            ImgQuality.enabled = true;
            // Card ids of 10000 and below are monsters and ids above that are skills;
            // GetCardPackagePanel splits them the same way.
            if (id <= 10000)
            {
                var monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(id);
                ImgQuality.SetSprite("Main_Atlas","Topic"+monsterData.Quality);
                ImgIcon.sprite = SpriteLoader.Load("Card_Atlas", monsterData.HeadIconName);
                ImgIcon.rectTransform.sizeDelta = new Vector2(255, 318);
                TxtProperty.text = CommonFunction.GetQualityStr(monsterData.Quality) + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40033);
                TxtProperty.color = CommonFunction.GetQualityColor(monsterData.Quality);
                TxtName.text = monsterData.LocalName;
                TxtName2.text = monsterData.LocalName;
                SkillRoot.SetActive(false);
                MonsterRoot.SetActive(true);
                ImgRace.SetSprite("Card_Atlas",monsterData.Race);
                ImgClass.SetSprite("Card_Atlas", monsterData.Class);
            }
            else
            {
                var skillData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(id);
                ImgQuality.SetSprite("Main_Atlas","Topic"+skillData.Quality);
                ImgIcon.SetSprite("Fight2_Atlas",skillData.Icon);
                ImgIcon.rectTransform.sizeDelta = new Vector2(255, 318);
                TxtProperty.text = CommonFunction.GetQualityStr(skillData.Quality) + BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40033);
                TxtProperty.color = CommonFunction.GetQualityColor(skillData.Quality);
                CommonFunction.SetTxt(TxtName, skillData.NameKey);
                CommonFunction.SetTxt(TxtName2, skillData.NameKey);
                SkillRoot.SetActive(true);
                MonsterRoot.SetActive(false);
            }
            // A card at level 0 gets the text from entry 40036 in smaller type in place of an "X"
            // count.
            if (BasePrefData<CardData>.Instance.Get(id).Lv == 0)
            {
                TxtAddNum.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(40036);
                TxtAddNum.fontSize = 35;
            }
            else
            {
                TxtAddNum.text = "X" + addNum;
                TxtAddNum.fontSize = 50;
            }
            SliderGold.gameObject.SetActive(false);
            SliderCard.gameObject.SetActive(true);
            var cardInfo = BasePrefData<CardData>.Instance.Get(id);
            SliderCard.SetData(id, cardInfo.Lv, cardInfo.Num);
            SliderCard.SetDataTo(addNum + curNum,SliderOver);
        }
    }
    
    /// <summary>
    /// The click is held back for 0.1 seconds after the bar ends, so the click that sped it up does
    /// not also close the panel; CancelInvoke keeps only one timer pending.
    /// </summary>
    private void SliderOver()
    {
        sliderOver = true;
        CancelInvoke("sliderOverFunc");
        Invoke("sliderOverFunc", 0.1f);
    }

    private void sliderOverFunc()
    {
        canClick = true;
        sliderOver = false;
    }

    public void Over()
    {
        this.gameObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// While the bar runs, a click only shortens the remaining bar animation to 0.05 s; once
    /// canClick is set, a click closes the panel and runs the callback.
    /// </summary>
    private void Update()
    {
        if (canClick)
        {
            if (Input.GetMouseButtonDown(0))
            {
                Over();
            }
        }
        else
        {
            // During the 0.1 s wait after the bar ends, clicks do nothing at all.
            if (!sliderOver)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    SliderCard.ChangeDuration(0.05f);
                    SliderGold.ChangeDuration(0.05f);
                }
            }
        }
    }
}
