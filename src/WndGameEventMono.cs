using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene references for the event purchase window.
/// </summary>
public class WndGameEventMono : BaseMono
{
    public TextMeshProUGUI TextName;
    public Image ImgLargeIcon;
    public Image ImgIcon;
    public TextMeshProUGUI TxtDesc;

    public GameObject BtnGet;
    public GameObject BtnCancle;

}
