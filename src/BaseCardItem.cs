using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Card widget that adds a detail button. Subclasses override Invoke_Detail to decide what it
/// opens.
/// </summary>
public class BaseCardItem : BaseEasyCardItem
{
    public GameObject btnDetail;
    public TextMeshProUGUI txtDetail;

    public override void SetData(FightUnit unit, Action<object> clickCallback, object clickParam, Transform panelTrans, float rootScale = 1)
    {
        base.SetData(unit, clickCallback, clickParam, panelTrans, rootScale);
        CommonFunction.SetTxt(txtDetail, 2163); // 信息
        CommonFunction.SetButtonClick(btnDetail, Invoke_Detail);
    }

    public virtual void Invoke_Detail(object obj)
    {

    }
}
