using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// View references for the resume prompt.
/// </summary>
public class WndReturnGameMono : BaseMono
{
    public TextMeshProUGUI DescTxt;
    public TextMeshProUGUI BtnOKTxt;
    public TextMeshProUGUI BtnCancelTxt;
    public GameObject BtnOk;
    public GameObject BtnCancel;
}
