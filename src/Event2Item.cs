using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One offer card. It shows an equipment entry for either action type and a diamond or gold price.
/// </summary>
public class Event2Item : MonoBehaviour
{
    public Image imgQuality;

    public Image imgIcon;

    public Image imgType;

    public TextMeshProUGUI txtName;

    public TextMeshProUGUI txtNum;

    public TextMeshProUGUI txtDesc;

    [Space] public GameObject goBtn;

    public Image imgCost;

    public TextMeshProUGUI txtCost;

    public GameObject goMask;

    public MapEventData.EventAction Event { get; private set; }

    /// <summary>
    /// Null or empty data hides the card. The click handler is registered in both cases.
    /// </summary>
    public void SetData(string data, Action<object> clickEvent)
    {
        if (!string.IsNullOrEmpty(data))
        {
            Event = new MapEventData.EventAction(data);
            CommonFunction.SetObjActive(gameObject, true);
            RefreshItem();
            CommonFunction.SetObjActive(goBtn, true);
            CommonFunction.SetObjActive(goMask, false);
        }
        else
        {
            Event = null;
            CommonFunction.SetObjActive(gameObject, false);
        }

        ClickEventListener.Get(goBtn).RegistOnClick(clickEvent, this);
    }

    /// <summary>
    /// Used by the confirm view. It leaves visibility and the purchased mask as they are.
    /// </summary>
    public void SetData(MapEventData.EventAction data, Action<object> clickEvent)
    {
        Event = data;
        ClickEventListener.Get(goBtn).RegistOnClick(clickEvent, this);
        RefreshItem();
    }

    /// <summary>
    /// Needs Event to be set. If the equip table has no entry for Value[0], the card is hidden
    /// instead.
    /// </summary>
    public void RefreshItem()
    {
        var card = BaseRefDataSingleton<RefEquipList, EquipData>.Instance.Get(Event.Value[0]);
        if (card == null)
        {
            gameObject.SetActive(false);
            return;
        }

        CommonFunction.SetTxt(txtName, card.Name_Local);
        CommonFunction.SetIcon(imgIcon, card.IconName);


        CommonFunction.SetTxt(txtDesc, card.Desc_Local);

        if (Event.Action[0] == MapEventData.ActionType.Equip)
        {
            imgIcon.transform.localPosition = Vector3.zero;
            CommonFunction.SetTxt(txtNum, String.Empty);
            CommonFunction.SetIcon(imgQuality, CommonFunction.GetQualityImgName(card.Quality));
            txtName.color = CommonFunction.GetQualityColor(card.Quality);
            CommonFunction.SetIcon(imgType, CommonFunction.GetEquipTypeIcon(card.EquipType));
        }
        else
        {
            // Materials shift the icon up 10 units to make room for the xN count.
            imgIcon.transform.localPosition = Vector3.up * 10;
            CommonFunction.SetTxt(txtNum, "x" + Event.DescFormat[0]);
            CommonFunction.SetIcon(imgQuality, "Quality_Normal");
            txtName.color = Color.white;
            CommonFunction.SetIcon(imgType, String.Empty);
        }

        RefreshButton();
    }

    /// <summary>
    /// Shows only affordability: red when short. The button stays clickable, and BuyOnClick
    /// re-checks the balance.
    /// </summary>
    public void RefreshButton()
    {
       var   needCost = (int) Event.ChoiceFormat[0];
             var btnStatus = false;
        if (Event.Action[0] == MapEventData.ActionType.Equip)
        {
            CommonFunction.SetIcon(imgCost, "Icon_Diamond");
            btnStatus = BasePrefData<PlayerData>.Instance.Diamond >= needCost;
        }
        else
        {
            CommonFunction.SetIcon(imgCost, "Icon_Gold");
            btnStatus = BasePrefData<PlayerData>.Instance.Gold >= needCost;
        }

        txtCost.text = needCost.ToString();
        txtCost.color = btnStatus ? Color.white : CommonFunction.colorRed;
    }

    /// <summary>
    /// Replaces the buy button with the mask. Nothing else in this class undoes it, only SetData
    /// with string data.
    /// </summary>
    public void SetPurchased()
    {
        CommonFunction.SetObjActive(goBtn, false);
        CommonFunction.SetObjActive(goMask, true);
    }
}
