using TMPro;
using UnityEngine;

public class WndCemeteryMono : BaseMono
{
    public TextMeshProUGUI Text_Title;
    public TextMeshProUGUI Text_Desc;

    public GameObject Btn_Close;
    public GameObject mask;

    /// <summary>
    /// Parent for the pooled unit cards of fallen units.
    /// </summary>
    public Transform Content;
}
