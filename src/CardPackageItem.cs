using UnityEngine;
using UnityEngine.UI;
using TMPro;
//这个类：用于显示当前卡包里所有卡片
public class CardPackageItem : MonoBehaviour
{
    public GameObject Root;
    public Image ImgQuality;
    public Image ImgIcon;
    public TextMeshProUGUI txtCount;
    
    private MonsterData monsterData;
    private SkillConfigData skillData;

    /// <summary>
    /// Ids above 10000 are skills, shown from Fight2_Atlas. Ids up to 10000 are monsters, shown
    /// from Card_Atlas.
    /// </summary>
    public void SetData(int cardId, int num)
    {
        if (cardId > 10000)
        {
            skillData = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.Get(cardId);
            ImgIcon.SetSprite("Fight2_Atlas",skillData.Icon);
        }
        else
        {
            monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(cardId);
            ImgIcon.sprite = SpriteLoader.Load("Card_Atlas", monsterData.HeadIconName);
        }
        
        // A negative num hides the count. Zero shows X0 and greys the item.
        if (num < 0)
        {
            txtCount.gameObject.SetActive(false);
        }
        else
        {
            txtCount.gameObject.SetActive(true);
            txtCount.text = "X" + num.ToString();
        }

        if (num == 0)
        {
            CommonFunction.SetGray2Enable(gameObject, true);
        }
        else
        {
            CommonFunction.SetGray2Enable(gameObject, false);
        }
    }
}
