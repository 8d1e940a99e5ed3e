using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndItemSkill : MonoBehaviour
{
    public Image imgQuality;
    public Image imgIcon;
    public TextMeshProUGUI txtName;

    [Space]
    public TextMeshProUGUI txtLv;
    public Slider sliderFragment;
    public Slider sliderFragment2;
    public TextMeshProUGUI txtFragment;

    public SkillConfigData Data { get; private set; }
    public void SetData(int id)
    {
        SkillConfigData data = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(id);
        // An unknown id hides the item. Slots pass 0 for empty entries.
        if (data == null)
        {
            Data = null;
            this.SetVisible(false);
            return;
        }
        SetData(data);
    }
    public void SetData(SkillConfigData data)
    {
        if (!gameObject.activeSelf)
        {
            this.SetVisible(true);
        }
        Data = data;
        imgQuality.SetSprite("Main_Atlas", CommonFunction.GetQualityImgName(data.Quality));
        imgIcon.SetSprite("Fight2_Atlas", data.Icon);
        CommonFunction.SetTxt(txtName, data.NameKey);
        var cardData = BasePrefData<CardData>.Instance.Get(data.ID);
        // A card with level 0 is written back as level 9 with one fragment. This changes the
        // stored card data and is not only for display.
        if (cardData.Lv == 0)
        {
            cardData.Lv = 9;
            cardData.Num = 1;
        }
        // The level shown is never below 1.
        int lv = Mathf.Max(1, cardData.Lv);
        CommonFunction.SetTxt(txtLv, "Lv." + lv);
        if (sliderFragment != null)
        {
            // A cost of 0 shows a full bar and no count text. It returns before the slider
            // visibility is set.
            int maxNum = BaseRefDataSingleton<RefUpgradeConfigList, UpgradeConfigData>.Instance.GetCost(cardData.Lv, data.Quality, UpgradeParms.Card);
            if (maxNum == 0)
            {
                CommonFunction.SetTxt(txtFragment, string.Empty);
                sliderFragment.value = 1;
                return;
            }
            else
            {
                CommonFunction.SetTxt(txtFragment, cardData.Num + "/" + maxNum);
            }

            sliderFragment.SetVisible(true);
            sliderFragment2.SetVisible(false);
            // For example, 3 fragments against a cost of 12 fills the bar to 0.25.
            sliderFragment.value = (float)cardData.Num / maxNum;
        }
    }
}
