using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View references for a popup with a fight button and a title.
/// </summary>
public class WndPopWishMono : BaseMono
{
    public GameObject FightBtn;
    public TextMeshProUGUI TitleTxt;
}
