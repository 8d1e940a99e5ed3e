using UnityEngine;
using System;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// A single talent cell. A learned talent shows its name, level and description; an unlearned one
/// shows blank text and a grey icon.
/// </summary>
public class WndItemTalent : MonoBehaviour
{
    public Image imgQuality;
    public Image imgIcon;
    public TextMeshProUGUI txtLv;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtDesc;
    public GameObject goMask;
    public bool Selected { set { if (goMask) goMask.SetActive(value); } }

    public void SetData(TalentEffectData data, Action<object> callback = null)
    {
        TalentData.Info info = BasePrefData<TalentData>.Instance.GetInfo(data.ID);
        if (info != null && info.Level > 0)
        {
            CommonFunction.SetTxt(this.txtName, data.GetName());
            CommonFunction.SetTxt(this.txtDesc, data.GetDescriptionByLevel(info.Level));
            CommonFunction.SetTxt(this.txtLv, string.Format("Lv.{0}", info.Level));
            this.txtLv.color = CommonFunction.GetQualityColor(data.Quality);
            CommonFunction.SetGray(this.imgIcon.gameObject, false, false, false, true);
        }
        else
        {
            CommonFunction.SetTxt(this.txtName, string.Empty);
            CommonFunction.SetTxt(this.txtDesc, string.Empty);
            CommonFunction.SetTxt(this.txtLv, string.Empty);
            CommonFunction.SetGray(this.imgIcon.gameObject, true, false, false, true);
        }

        if (callback != null)
        {
            // The click handler gets data.ID, which WndTalent treats as a 1-based index into the
            // cells.
            ClickEventListener.Get(this.imgIcon.gameObject).RegistOnClick(callback, data.ID);
        }
    }

    public void SetData(int id)
    {
        SetData(BaseRefDataSingleton<RefTalentEffectList, TalentEffectData>.Instance.Get(id), null);
    }
}
