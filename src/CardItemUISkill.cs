using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardItemUISkill : BaseCardItemUI
{
    protected SkillConfigData data;

    public override void SetData(int id,  System.Action<object> clickCallback, object clickParam, Transform panelTrans, float scale = 1)
    {
        data = RefSkillConfigList.Instance.Get(id);
        // The scale argument is ignored: skill items always pass 1 to the base.
        base.SetData(id, clickCallback, clickParam, panelTrans, 1f);
        UpdateUI();
    }


    public override void UpdateUI()
    {
        base.UpdateUI();
        // data must be set by the time base.UpdateUI returns, or these lines dereference null.
        imgQuality.SetColor(RecruitItem.GetQualityColor(data.Quality));
        CommonFunction.SetTxt(txtName, data.NameKey);
        imgIcon.SetSprite("Fight2_Atlas", data.Icon);
    }


    public override void OnClick(object obj)
    {
        base.OnClick(obj);
        if (data == null)
        {
            return;
        }
        WndUtil.OpenWnd("WndSkillDetail",MgrMainUI.Ins.TopPanel);
        WndSkillDetail.Instance.SetData(data, false);
    }

    public override void RefreshLocalText()
    {
        base.RefreshLocalText();
        if (data != null && gameObject.activeSelf)
        {
            CommonFunction.SetTxt(txtName, data.NameKey);
        }
    }


}
