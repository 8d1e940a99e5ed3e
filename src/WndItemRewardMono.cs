using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Draws one reward of any RewardType into a shared item layout; each case sets every field so a
/// reused item keeps nothing from before.
/// </summary>
public class WndItemRewardMono : MonoBehaviour
{
    public Image imgQuality;
    public Image imgIcon;
    public Image imgType;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtNum;
    public TextMeshProUGUI txtDesc;
    public TextMeshProUGUI txtLv;
    public GameObject goRecved;
    public TextMeshProUGUI TxtExtInfo; //额外信息

    public int Num { get; private set; }

    /// <summary>
    /// -1 until data is set; AttachFx treats any value of 0 or less as currency and uses the
    /// currency glow.
    /// </summary>
    private int m_quality = -1;

    public void SetData(RewardData data, bool chestReward = false, int addCount = 0, string extInfo = "")
    {
        // Removes any glow left from earlier data before this item is refilled.
        Destroy(m_goFx);
        if (imgIcon)
            imgIcon.transform.localPosition = Vector3.zero;

        switch ((RewardType)data.RewardType)
        {
            case RewardType.Equip:
                EquipData equip = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(data.RewardParam.ToInt());
                if (equip == null)
                {
                    // An equip id that does not resolve hides the whole item and skips the
                    // extra-info text.
                    gameObject.SetActive(false);
                    return;
                }
                CommonFunction.SetTxt(txtName, equip.Name_Local);
                txtName.SetColor(CommonFunction.GetQualityColor(equip.Quality));
                CommonFunction.SetTxt(txtNum, string.Empty);
                if (imgQuality)
                {
                    imgQuality.SetSprite("Main_Atlas", CommonFunction.GetQualityImgName(equip.Quality));
                }
                imgIcon.SetSprite("Equip_Atlas", equip.IconName);
                imgType.SetSprite("Equip_Atlas", CommonFunction.GetEquipTypeIcon(equip.EquipType));
                CommonFunction.SetTxt(txtDesc, equip.Desc_Local);
                CommonFunction.SetTxt(txtLv, chestReward ? string.Empty : "Lv.1");
                m_quality = equip.Quality;
                Num = 1;
                break;

            case RewardType.Gold:
                // The name shows only in chest-reward mode; otherwise text id 0 is passed.
                CommonFunction.SetTxt(txtName, chestReward ? 2013 : 0);
                // addCount is added on top of the configured amount; for example a param of "100"
                // with addCount 20 shows "x120".
                Num = data.RewardParam.ToInt() + addCount;
                CommonFunction.SetTxt(txtNum, "x" + Num);
                txtName.SetColor(Color.white);
                if (imgQuality)
                {
                    // Chest-reward mode uses the currency frame; otherwise an empty sprite name is
                    // passed.
                    string quality = chestReward ? "Quality_Gold" : "";
                    imgQuality.SetSprite("Main_Atlas", quality);
                }
                imgIcon.SetSprite("Main_Atlas", "Icon_Gold");
                if (imgIcon)
                    imgIcon.transform.localPosition = Vector3.up * 10f;
                imgType.SetSprite("Main_Atlas", string.Empty);
                CommonFunction.SetTxt(txtDesc, string.Empty);
                CommonFunction.SetTxt(txtLv, string.Empty);
                m_quality = 0;
                break;

            case RewardType.Diamond:
                CommonFunction.SetTxt(txtName, chestReward ? 1054 : 0);
                Num = data.RewardParam.ToInt() + addCount;
                CommonFunction.SetTxt(txtNum, "x" + Num);
                txtName.SetColor(Color.white);
                if (imgQuality)
                {
                    string quality = chestReward ? "Quality_Diamond" : "";
                    imgQuality.SetSprite("Main_Atlas", quality);
                }
                imgIcon.SetSprite("Main_Atlas", "Icon_Diamond");
                if (imgIcon)
                    imgIcon.transform.localPosition = Vector3.up * 10f;
                imgType.SetSprite("Main_Atlas", string.Empty);
                CommonFunction.SetTxt(txtDesc, string.Empty);
                CommonFunction.SetTxt(txtLv, string.Empty);
                m_quality = 0;
                break;

            case RewardType.Energy:
                CommonFunction.SetTxt(txtName, 2045);
                txtName.SetColor(CommonFunction.GetQualityColor(2));
                Num = data.RewardParam.ToInt() + addCount;
                CommonFunction.SetTxt(txtNum, "x" + Num);
                if (imgQuality)
                {
                    string quality = chestReward ? "Quality_Normal" : "";
                    imgQuality.SetSprite("Main_Atlas", quality);
                }
                imgIcon.SetSprite("Main_Atlas", "Icon_Energy");
                if (imgIcon)
                    imgIcon.transform.localPosition = Vector3.up * 10f;
                imgType.SetSprite("Main_Atlas", string.Empty);
                CommonFunction.SetTxt(txtDesc, string.Empty);
                CommonFunction.SetTxt(txtLv, string.Empty);
                m_quality = 0;
                break;

            case RewardType.Key_1:
                CommonFunction.SetTxt(txtName, 2046);
                txtName.SetColor(CommonFunction.GetQualityColor(4));
                Num = data.RewardParam.ToInt() + addCount;
                CommonFunction.SetTxt(txtNum, "x" + Num);

                if (imgQuality)
                {
                    string quality = chestReward ? "Quality_Normal" : "";
                    imgQuality.SetSprite("Main_Atlas", quality);
                }
                imgIcon.SetSprite("Main_Atlas", "Icon_Key_1");
                imgType.SetSprite("Main_Atlas", string.Empty);
                CommonFunction.SetTxt(txtDesc, string.Empty);
                CommonFunction.SetTxt(txtLv, string.Empty);
                m_quality = 0;
                break;

            case RewardType.Key_2:
                CommonFunction.SetTxt(txtName, 2047);
                txtName.SetColor(CommonFunction.GetQualityColor(5));
                Num = data.RewardParam.ToInt() + addCount;
                CommonFunction.SetTxt(txtNum, "x" + Num);
                if (imgQuality)
                {
                    string quality = chestReward ? "Quality_Normal" : "";
                    imgQuality.SetSprite("Main_Atlas", quality);
                }
                imgIcon.SetSprite("Main_Atlas", "Icon_Key_2");
                imgType.SetSprite("Main_Atlas", string.Empty);
                CommonFunction.SetTxt(txtDesc, string.Empty);
                CommonFunction.SetTxt(txtLv, string.Empty);
                m_quality = 0;
                break;

            case RewardType.Chest:
            case RewardType.Item:
                // RewardParam is "id_count", for example "3001_5". Chest always counts as 1, and
                // only Item reads the count, so an Item param without '_' fails at args[1].
                int[] args = ValueParseTool.ToInts(data.RewardParam, '_');
                EquipData equips = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(args[0]);
                // A positive data.Name overrides the equip name; when neither exists the name is
                // empty.
                CommonFunction.SetTxt(txtName, data.Name > 0 ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(data.Name) : (equips != null ? equips.Name_Local : ""));
                CommonFunction.SetTxt(txtDesc, equips != null ? equips.Desc_Local : string.Empty);
                txtName.SetColor(CommonFunction.GetQualityColor(equips != null ? equips.Quality : 1));
                Num = (data.RewardType == (int)RewardType.Item) ? args[1] + addCount : 1;
                // A count of 1 shows no "x1".
                CommonFunction.SetTxt(txtNum, Num > 1 ? "x" + Num : string.Empty);
                if (imgQuality)
                {
                    string quality = chestReward ? "Quality_Normal" : "";
                    imgQuality.SetSprite("Main_Atlas", quality);
                }
                // The icon comes from data.Icon when it is set, otherwise from the equip icon.
                imgIcon.SetSprite("Main_Atlas", !string.IsNullOrEmpty(data.Icon) ? data.Icon : (equips != null ? equips.IconName : ""));

                if (imgIcon && data.RewardType == (int)RewardType.Item)
                    imgIcon.transform.localPosition = Vector3.up * 10f;

                imgType.SetSprite("Main_Atlas", string.Empty);
                CommonFunction.SetTxt(txtLv, string.Empty);
                m_quality = 0;
                break;

            case RewardType.Card:
                int[] cardArgs = ValueParseTool.ToInts(data.RewardParam, '_');
                // Ids up to 10000 are read as monster cards and larger ones as skill cards;
                // addCount is not applied to cards.
                if (cardArgs[0] <= 10000) //判断是否为怪物卡， 技能ID大于10000
                {
                    MonsterData cardData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(cardArgs[0]);
                    CommonFunction.SetTxt(txtName, cardData.LocalName);
                    CommonFunction.SetTxt(txtDesc, "");
                    txtName.SetColor(CommonFunction.GetQualityColor(cardData.Quality));
                    Num = cardArgs[1];
                    CommonFunction.SetTxt(txtNum, Num > 1 ? "x" + Num : string.Empty);
                    if (imgQuality)
                    {
                        imgQuality.SetSprite("Main_Atlas", CommonFunction.GetQualityImgName(cardData.Quality));
                    }
                    imgIcon.sprite = SpriteLoader.Load("Card_Atlas", cardData.HeadIconName);
                    imgType.SetSprite("Main_Atlas", string.Empty);
                    CommonFunction.SetTxt(txtLv, string.Empty);
                }
                else
                {
                    SkillConfigData cardData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(cardArgs[0]);
                    CommonFunction.SetTxt(txtName, cardData.NameKey);
                    CommonFunction.SetTxt(txtDesc, "");
                    txtName.SetColor(CommonFunction.GetQualityColor(cardData.Quality));
                    Num = cardArgs[1];
                    CommonFunction.SetTxt(txtNum, Num > 1 ? "x" + Num : string.Empty);
                    if (imgQuality)
                    {
                        imgQuality.SetSprite("Main_Atlas", CommonFunction.GetQualityImgName(cardData.Quality));
                    }
                    imgIcon.SetSprite("Fight2_Atlas", cardData.Icon);
                    imgType.SetSprite("Main_Atlas", string.Empty);
                    CommonFunction.SetTxt(txtLv, string.Empty);
                }
                m_quality = 0;
                break;
        }

        // Extra-info text is shown only when some is passed, and hidden otherwise so a reused item
        // does not keep old text.
        if (TxtExtInfo != null)
        {
            if (string.IsNullOrEmpty(extInfo))
            {
                TxtExtInfo.gameObject.SetActive(false);
            }
            else
            {
                TxtExtInfo.gameObject.SetActive(true);
                TxtExtInfo.text = extInfo;
            }
        }
    }

    /// <summary>
    /// Fills only the equip visuals; Num stays as it was and the old glow is not removed.
    /// </summary>
    public void SetEquipData(EquipData equip, bool noLv = true)
    {
        CommonFunction.SetTxt(txtName, equip.Name_Local);
        txtName.SetColor(CommonFunction.GetQualityColor(equip.Quality));
        CommonFunction.SetTxt(txtNum, string.Empty);
        if (imgQuality)
        {
            imgQuality.SetSprite("Main_Atlas", CommonFunction.GetQualityImgName(equip.Quality));
        }
        imgIcon.SetSprite("Equip_Atlas", equip.IconName);
        imgType.SetSprite("Equip_Atlas", CommonFunction.GetEquipTypeIcon(equip.EquipType));
        CommonFunction.SetTxt(txtLv, noLv ? string.Empty : "Lv.1");
        m_quality = equip.Quality;
    }

    private GameObject m_goFx;
    /// <summary>
    /// The glow prefab is picked by quality; a scale above 0 multiplies the particle sizes, and 0
    /// leaves them as they are.
    /// </summary>
    public void AttachFx(float scale = 0)
    {
        string fxName;
        // Currency, chest, item and card rewards all set quality 0, so they share the currency
        // glow.
        if (m_quality <= 0)
            fxName = "Quality_glow_Currency";
        else
            fxName = CommonFunction.GetQualityImgName(m_quality).Replace("Quality_", "Quality_glow_");

        GameObject goFx = Loader.GetUIFx<GameObject>(fxName);
        // If no prefab is found the current glow is kept.
        if (goFx == null)
            return;

        if (m_goFx)
            Destroy(m_goFx);

        m_goFx = Instantiate(goFx);
        if (scale > 0)
        {
            foreach (var ps in m_goFx.GetComponentsInChildren<ParticleSystem>())
            {
                var main = ps.main;
                main.startSizeMultiplier *= scale;
            }
        }
        m_goFx.transform.SetParent(this.transform);
        m_goFx.transform.SetAsFirstSibling(); //特效放在Icon下面
        m_goFx.transform.position = this.transform.position;
        // The scale is reset after reparenting so the item's own scale does not shrink or grow the
        // glow.
        m_goFx.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// 获取名称，用于弹字提示
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public static string GetName(RewardData data)
    {
        switch ((RewardType)data.RewardType)
        {
            case RewardType.Equip:
                EquipData equip = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(data.RewardParam.ToInt());
                if (equip != null)
                    return equip.Name_Local;
                break;

            case RewardType.Gold:
                return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2013);

            case RewardType.Diamond:
                return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1054);

            case RewardType.Energy:
                return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2045);

            case RewardType.Key_1:
                return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2046);

            case RewardType.Key_2:
                return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2047);

            case RewardType.Chest:
            case RewardType.Item:
                int[] args = ValueParseTool.ToInts(data.RewardParam, '_');
                EquipData equips = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(args[0]);
                if (equips != null)
                    return equips.Name_Local;
                break;
            case RewardType.Card:
                int[] cardArgs = ValueParseTool.ToInts(data.RewardParam, '_');
                int id = cardArgs[0];
                if (id <= 10000) //判断是否为怪物卡， 技能ID大于10000
                {
                    MonsterData cardData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.Find(i => i.ID == id);
                    // Cards use the same 10000 id split as SetData.
                    return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(cardData.NameKey);
                }
                else
                {
                    SkillConfigData cardData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.Find(i => i.ID == id);
                    return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(cardData.NameKey);
                }
        }
        return string.Empty;
    }
}
