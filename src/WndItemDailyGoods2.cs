using System.Collections.Generic;
using UnityEngine;
using Coffee.UIEffects;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One tile of the daily deals grid. It shows a single deal's price, reward and upgrade progress,
/// and marks the deal purchased once it has been granted.
/// </summary>
public class WndItemDailyGoods2 : MonoBehaviour
{
    public WndItemRewardMono WndItemRewardMono;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtCount;


    public GameObject goBuy;
    public TextMeshProUGUI TxtFreeFlag;
    public Image imgCost;
    public TextMeshProUGUI txtCost;
    public GameObject goPurchased;
    public TextMeshProUGUI txtPurchased;

    public TextMeshProUGUI txtQuality;
    public Image ImgQuality;
    public Image ImgIcon;
    public Image imgArrow;
    public Slider sliderFragment;
    public TextMeshProUGUI txtFragment;
    public UIShiny fxShiny;

    public DailyShopData.Info Data { get; private set; }
    public RewardData RewardData;

    protected DailyShopConfigData dailyShopConfigData;
    private int costId;
    private int costNum;
    private bool UseGold;
    private int cardId;
    private ChestRewardPanel chestRewardPanel;

    void Awake()
    {
        CommonFunction.SetButtonClick(gameObject, ItemOnClick);
    }

    /// <summary>
    /// Call this again after each refresh. Every widget is rebuilt from the data, so a reused tile
    /// keeps nothing from its last deal.
    /// </summary>
    public void SetData(DailyShopData.Info data)
    {
        this.Data = data;
        this.dailyShopConfigData = BaseRefDataSingleton<RefDailyShopConfigList, DailyShopConfigData>.Instance.Get(data.DailyShopId);

        this.RewardData = new RewardData()
        {
            RewardType = data.RewardType,
            RewardParam = data.RewardParam
        };

        // Cost is "id_amount". A missing or short entry gives cost id 0, which the tile shows as
        // free.
        List<int> listCost = ValueParseTool.ToIntList(this.dailyShopConfigData.Cost, '_');
        if (listCost == null || listCost.Count < 2)
        {
            this.costId = 0;
            this.costNum = 0;
        }
        else
        {
            this.costId = listCost[0];
            // The discounted price rounds up. For example 150 at a 0.5 discount is 75, and 99 at
            // 0.5 is 49.5, shown as 50.
            this.costNum = Mathf.CeilToInt(listCost[1] * data.Discount);
        }

        // Cost id 1 is paid in gold and goes through the card package panel. Any other non-zero id
        // is paid in diamonds and asks for confirmation first.
        UseGold = costId == 1;
        imgCost.SetSprite("Main_Atlas", costId == 1 ? "Icon_Gold" : "Icon_Diamond");
        CommonFunction.SetTxt(txtCost, costNum.ToString());

        // Free deals show the free flag instead of the buy button. Both of them hide once the deal
        // is purchased.
        if (costId == 0)
        {
            goBuy.SetActive(false);
            TxtFreeFlag.gameObject.SetActive(!data.Purchased);
        }
        else
        {
            TxtFreeFlag.gameObject.SetActive(false);
            goBuy.SetActive(!data.Purchased);
        }

        goPurchased.SetActive(data.Purchased);

        this.RefreshLocalText();

        ImgQuality.SetSprite("Main_Atlas", CommonFunction.GetQualityImgName(dailyShopConfigData.Quality));
        txtQuality.text = CommonFunction.GetQualityStr(dailyShopConfigData.Quality);
        txtQuality.color = CommonFunction.GetQualityColor(dailyShopConfigData.Quality);

        // For gold and diamond rewards the amount is the first field of the reward param. For
        // other rewards the first field is the card id and the second is the count.
        if (RewardData.RewardType == (int)RewardType.Gold || RewardData.RewardType == (int)RewardType.Diamond)
        {
            txtCount.color = new Color(0xFA / 255.0f, 0xE4 / 255.0f, 0x66 / 255.0f, 1);
            txtCount.text = ValueParseTool.ToIntList(RewardData.RewardParam, '_')[0].ToString();
        }
        else
        {
            txtCount.color = Color.white;
            txtCount.text = "X" + ValueParseTool.ToIntList(RewardData.RewardParam, '_')[1].ToString();
        }

        // A chest icon comes from "atlas|sprite" in the config. The string must contain '|' or the
        // lookup of p[1] fails.
        if (dailyShopConfigData.ItemType == (int)ItemType.Chest)
        {
            string[] p = dailyShopConfigData.FixedIcon.Split('|');
            ImgIcon.SetSprite(p[0], p[1]);
            ImgIcon.rectTransform.sizeDelta = new Vector2(256, 256);
            sliderFragment.gameObject.SetActive(false);
        }
        else
        {
            // The quality set from the shop config above is replaced here by the card's or skill's
            // own quality.
            sliderFragment.gameObject.SetActive(!this.Data.Purchased);
            this.cardId = ValueParseTool.ToIntList(RewardData.RewardParam, '_')[0];
            // Ids above 10000 are skills and the rest are monsters. UpdateSliderUI uses the same
            // split.
            if (cardId > 10000)
            {
                //Skill
                SkillConfigData skillConfigData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(cardId);
                ImgIcon.SetSprite("Fight2_Atlas", skillConfigData.Icon);
                txtQuality.text = CommonFunction.GetQualityStr(skillConfigData.Quality);
                txtQuality.color = CommonFunction.GetQualityColor(skillConfigData.Quality);
                ImgQuality.SetSprite("Main_Atlas", CommonFunction.GetQualityImgName(skillConfigData.Quality));
            }
            else
            {
                //Card
                MonsterData monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(cardId);
                ImgIcon.SetSprite("Card_Atlas", monsterData.HeadIconName);
                txtQuality.text = CommonFunction.GetQualityStr(monsterData.Quality);
                txtQuality.color = CommonFunction.GetQualityColor(monsterData.Quality);
                ImgQuality.SetSprite("Card_Atlas", CommonFunction.GetQualityImgName(monsterData.Quality));
            }

            UpdateSliderUI(cardId);
        }
    }

    public void RefreshLocalText()
    {
        txtName.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(Data.Name);
        CommonFunction.SetTxt(txtPurchased, 1009);
    }

    /// <summary>
    /// A purchased tile ignores clicks. The visible purchased marker is used as the guard.
    /// </summary>
    private void ItemOnClick(object obj)
    {
        if (goPurchased.activeSelf)
        {
            return;
        }
        if (UseGold)
        {
            List<int> list = ValueParseTool.ToIntList(RewardData.RewardParam, '_');
            // The deal is marked purchased and reported only inside the success callback, so a
            // cancelled purchase leaves the tile buyable.
            MgrMainUI.Ins.GetCardPackagePanel.Open(list[0], list[1], costNum, false, () =>
            {
                BasePrefData<DailyShopData>.Instance.Purchased(Data.Uid);
                goBuy.SetActive(false);
                TxtFreeFlag.gameObject.SetActive(false);
                sliderFragment.gameObject.SetActive(false);
                goPurchased.SetActive(true);
      
                //上报数数点位
                TapDBManager.Instance.OnEvent("商城每日精选购买", new Dictionary<string, object>() { { "名称", dailyShopConfigData.Mark } });
            },dailyShopConfigData.Mark);
        }
        else
        {
            BaseWndSingleton<WndNewConfirmation, WndNewConfirmationMono>.Instance.Show(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2191,
                
                string.Format("<color=#{1}>{0}</color>", BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(dailyShopConfigData.Name),
                                                          CommonFunction.ColorToHex(CommonFunction.GetQualityColor((int)QualityType.quality_purple)))),
                                                          
                                                          
                new Callback(
                () =>
            {
                // The diamond price is paid first (too few diamonds: a hint and nothing more); the
                // reward is granted before the deal is marked purchased, then every buy control is
                // hidden.
                if (!CommonFunction.ProcessingPlayerCT(costNum, false, Vector3.zero, null, true, dailyShopConfigData.Mark)) return;
                CommonFunction.AddNewReward(RewardData, 1, transform, dailyShopConfigData.Mark);
                BasePrefData<DailyShopData>.Instance.Purchased(Data.Uid);
                goBuy.SetActive(false);
                TxtFreeFlag.gameObject.SetActive(false);
                sliderFragment.gameObject.SetActive(false);
                goPurchased.SetActive(true);
             
                //上报数数点位
                TapDBManager.Instance.OnEvent("商城每日精选购买", new Dictionary<string, object>() { { "名称", dailyShopConfigData.Mark } });
            }));
        }
    }

    /// <summary>
    /// The panel is created lazily on first access. Every access re-parents it under the ad shop
    /// root and resets its scale and position, so any scale change must be made after Open.
    /// </summary>
    public ChestRewardPanel ChestRewardPanel
    {
        get
        {
            if (chestRewardPanel == null)
            {
                chestRewardPanel = Instantiate(Loader.Get<GameObject>("Prefab/UI/ChestRewardPanel")).GetComponent<ChestRewardPanel>();
            }
            chestRewardPanel.transform.SetParent(BaseWndSingleton<WndAdShop, WndAdShopMono>.Instance.mono.Root.transform);
            chestRewardPanel.transform.localScale = Vector3.one;
            chestRewardPanel.transform.localPosition = Vector3.zero;

            return chestRewardPanel;
        }
    }

    /// <summary>
    /// The panel and its reference are destroyed in the closing callback, so the next call builds a
    /// fresh panel.
    /// </summary>
    public void ShowRewardPanel(RewardData data)
    {
        List<int> reward = ValueParseTool.ToIntList(data.RewardParam, '_');
        System.Action callback = () =>
        {
            CommonFunction.AddNewReward(data, 1f, null, "金币兑换");
            if (chestRewardPanel)
            {
                Destroy(chestRewardPanel.gameObject);
                chestRewardPanel = null;
            }
        };
        // Cards pass an id and a count. Other rewards pass 0 and use the first field as the
        // amount.
        if (data.RewardType == (int)RewardType.Card)
        {
            ChestRewardPanel.Open((RewardType)data.RewardType, reward[0], reward[1], callback, new Vector3(0, -270, 0), true);
            ChestRewardPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
        else
        {
            ChestRewardPanel.Open((RewardType)data.RewardType, 0, reward[0], callback, new Vector3(0, -270, 0), true);
            ChestRewardPanel.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }
    }

    private void UpdateSliderUI(int cardId)
    {
        Info info = BasePrefData<CardData>.Instance.Get(cardId);
        int quality = 1;
        if (cardId > 10000)
        {
            quality = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(cardId).Quality;
        }
        else
        {
            quality = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(cardId).Quality;
        }
        // A cost of 0 shows a full bar with no text, which avoids a divide by zero. For example 3
        // owned out of 10 needed gives 0.3.
        int needNum = BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.GetCost(info.Lv, quality, UpgradeParms.Card);
        if (needNum == 0)
        {
            CommonFunction.SetTxt(txtFragment, string.Empty);
            sliderFragment.value = 1;
        }
        else
        {
            CommonFunction.SetTxt(txtFragment, info.Num + "/" + needNum);
            sliderFragment.value = (float)info.Num / needNum;
        }

        // A value of 1 or more, which includes overfilled progress, switches the bar to the green
        // upgrade look and plays the shine effect.
        SetSliderImage(sliderFragment.value >= 1);
    }

    private void SetSliderImage(bool canUpgrade)
    {
        sliderFragment.image.SetSprite("Main_Atlas", canUpgrade ? "Progress_FillGreen" : "Progress_FillBlue");
        imgArrow.SetSprite("Main_Atlas", canUpgrade ? "ArrowUp_Green" : "ArrowUp_Blue");

        if (canUpgrade)
        {
            fxShiny?.Play();
        }
        else
        {
            fxShiny?.Stop();
        }
    }

}
