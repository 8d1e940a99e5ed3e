using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using Random = UnityEngine.Random;
/// <summary>
/// Base for skill buttons: counts the cooldown down each frame, then hands on to the subclass.
/// </summary>
public abstract class SkillButtonBase : MonoBehaviour
{
    public TextMeshProUGUI buttonContent;
    public Image mainButton;
    public Image imgIcon;
    public Image cdMask;
    protected float cdCounter;
    public bool IsCD
    {
        get
        {
            return cdCounter > 0;
        }
    }

    protected int skillID;
    public int Lv;
    public SkillConfigData Data { get; private set; }
    private void Update()
    {
        if (cdCounter > 0)
        {
            cdCounter -= Time.deltaTime;
            // The mask fills from 1 down to 0 over the cooldown. With CD 10 and 4 left, fillAmount
            // is 0.4.
            cdMask.fillAmount = cdCounter / Data.CD;
            // F0 rounds, so 0.4 seconds left shows as 0.
            CommonFunction.SetTxt(buttonContent, cdCounter.ToString("F0"));

            if (cdCounter <= 0)
            {
                cdCounter = 0;
                cdMask.gameObject.SetActive(false);
                imgIcon.raycastTarget = true;
                CommonFunction.SetTxt(buttonContent, string.Empty);
                CoolingEnd();
            }
        }
        ButtonUpdate();
    }
    public void Init(SkillConfigData _skill, int lv)
    {
        skillID = _skill.ID;
        Lv = lv;
        Data = _skill;
        imgIcon.SetSprite("Skill_R_Atlas",Data.Icon + "_R");
        cdMask.gameObject.SetActive(false);
        imgIcon.raycastTarget = true;
        CommonFunction.SetTxt(buttonContent, string.Empty);
        ButtonInit();
    }

    public void UsedButton()
    {
        cdCounter = Data.CD;
        cdMask.gameObject.SetActive(true);
        imgIcon.raycastTarget = false;
    }


    public abstract void ButtonInit();

    public abstract void ButtonUpdate();

    public abstract void ButtonDisable();

    public abstract void CoolingEnd();
}
