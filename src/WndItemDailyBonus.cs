using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the daily login reward window; it resolves a reward row from the day index and fills
/// title, name and icon by reward type.
/// </summary>
public class WndItemDailyBonus : MonoBehaviour
{
    public TextMeshProUGUI txtTitle;
    public Image imgQuality;
    public Image imgIcon;
    public TextMeshProUGUI txtItem;
    public TextMeshProUGUI txtItem2;
    public GameObject goRecv;
    public GameObject goRecved;

    public int RewardId { get; private set; }
    public RewardData Data { get; private set; }

    public void SetData(int index, bool repeat)
    {
        // Day index 0 maps to ID 22001, so index 3 gives 22004; the ID range is contiguous per
        // slot.
        RewardId = index + 22001; // 7日循环，按道理多长的ID循环都可以，看运营需求
        // Repeat cycles read the row seven IDs later once more than six logins are counted, so
        // index 0 becomes 22008.
        if (repeat && BasePrefData<PlayerData>.Instance.LoginNum > 6)
            RewardId += 7;

        Data = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(RewardId);
        // A missing reward row hides the slot instead of showing stale data from a previous
        // SetData call.
        if (Data == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        CommonFunction.SetTxt(txtTitle, 1018, index + 1);
        switch ((RewardType)Data.RewardType)
        {
            case RewardType.Equip:
                EquipData equip = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(ValueParseTool.ToInt(Data.RewardParam));
                if (equip == null)
                {
                    gameObject.SetActive(false);
                    return;
                }
                CommonFunction.SetTxt(txtItem, equip.Name_Local);
                txtItem.gameObject.SetActive(true);
                txtItem2.gameObject.SetActive(false);
                // Icon is "atlas|sprite"; a value without a '|' makes icons[1] throw, and every
                // branch below relies on the same format.
                var icons = Data.Icon.Split('|');
                imgIcon.SetSprite(icons[0], icons[1]);
                break; ;
            // Gold and diamond show the raw amount in both text fields, unlike the other types,
            // which hide txtItem2.
            case RewardType.Gold:
                txtItem.text = Data.RewardParam;
                txtItem2.text = Data.RewardParam;
                txtItem.gameObject.SetActive(true);
                txtItem2.gameObject.SetActive(true);
                icons = Data.Icon.Split('|');
                imgIcon.SetSprite(icons[0], icons[1]);
                break;
            case RewardType.Diamond:
                txtItem.text = Data.RewardParam;
                txtItem2.text = Data.RewardParam;
                txtItem.gameObject.SetActive(true);
                txtItem2.gameObject.SetActive(true);
                icons = Data.Icon.Split('|');
                imgIcon.SetSprite(icons[0], icons[1]);
                break;
            case RewardType.Key_1:
                CommonFunction.SetTxt(txtItem, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2046));
                txtItem.gameObject.SetActive(true);
                txtItem2.gameObject.SetActive(false);
                icons = Data.Icon.Split('|');
                imgIcon.SetSprite(icons[0], icons[1]);
                break;
            case RewardType.Key_2:
                CommonFunction.SetTxt(txtItem, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2047));
                txtItem.gameObject.SetActive(true);
                txtItem2.gameObject.SetActive(false);
                icons = Data.Icon.Split('|');
                imgIcon.SetSprite(icons[0], icons[1]);
                break;
            case RewardType.Chest:
            case RewardType.Item:
                int[] values = ValueParseTool.ToInts(Data.RewardParam);
                EquipData equipV = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(values[0]);
                // A localized Name above zero wins; otherwise it falls back to the equipment's
                // name, or to an empty string when the first parsed value has no equipment row.
                CommonFunction.SetTxt(txtItem, Data.Name > 0 ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(Data.Name) : (equipV != null ? equipV.Name_Local : ""));
                txtItem.gameObject.SetActive(true);
                txtItem2.gameObject.SetActive(false);
                icons = Data.Icon.Split('|');
                imgIcon.SetSprite(icons[0], icons[1]);
                break;
            case RewardType.Card:
            case RewardType.Skill:
                int[] val = ValueParseTool.ToInts(Data.RewardParam);
                // Values up to 10000 are looked up as monsters and larger ones as skill configs;
                // neither lookup result is null-checked here.
                if (val[0] <= 10000)
                {
                    var monster = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(val[0]);
                    CommonFunction.SetTxt(txtItem, monster.LocalName);
                    txtItem.gameObject.SetActive(true);
                    txtItem2.gameObject.SetActive(false);
                    icons = Data.Icon.Split('|');
                    imgIcon.SetSprite(icons[0], icons[1]);
                }
                else
                {
                    var skillData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(val[0]);
                    CommonFunction.SetTxt(txtItem, skillData.NameKey);
                    txtItem.gameObject.SetActive(true);
                    txtItem2.gameObject.SetActive(false);
                    icons = Data.Icon.Split('|');
                    imgIcon.SetSprite(icons[0], icons[1]);
                }
                break;
            default:
                break;
        }
    }

}
