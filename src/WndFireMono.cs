using TMPro;
using UnityEngine;

/// <summary>
/// Scene references for the rest stop window.
/// </summary>
public class WndFireMono : BaseMono
{
    public TextMeshProUGUI Text_Title;
    public GameObject Btn1;
    public TextMeshProUGUI Text_Btn1;
    public GameObject Btn2;
    public TextMeshProUGUI Text_Btn2;
}
