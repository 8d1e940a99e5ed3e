using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CardItemUIMonster : BaseCardItemUI
{
    protected MonsterData data;

    public override void SetData(int id, System.Action<object> clickCallback, object clickParam, Transform panelTrans, float scale = 1)
    {
        data = RefMonsterList.Instance.Get(id);
        base.SetData(id, clickCallback, clickParam, panelTrans, scale);
        UpdateUI();
    }

    public override void UpdateUI()
    {
        base.UpdateUI();
    }

    public override void OnClick(object obj)
    {
        base.OnClick(obj);
        // OnClick can arrive before data is set; no detail window opens then.
        if (data == null)
        {
            return;
        }
        WndUtil.OpenWnd("WndCardDetail", MgrMainUI.Ins.TopPanel);
        WndCardDetail.Instance.SetData(data, false);
    }

    public override void RefreshLocalText()
    {
        base.RefreshLocalText();
        // Inactive items are skipped; SetData refreshes them when they are shown again.
        if(data!=null && gameObject.activeSelf)
        {
            CommonFunction.SetTxt(txtName, data.LocalName);
        }
    }
}
