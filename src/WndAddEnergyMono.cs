using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Scene references for the energy panel.
/// </summary>
public class WndAddEnergyMono : BaseMono
{
    public TextMeshProUGUI txtTitle;

    public GameObject goClose;

    [Space] 
    public GameObject btnDiamond;
    public TextMeshProUGUI txtDiamondGet;
    public TextMeshProUGUI txtDiamondCast;

    [Space]
    public GameObject goVideo;
    public GameObject btnVideo;
    public TextMeshProUGUI txtVideoGet;
    public TextMeshProUGUI txtVideoTimes;
    public GameObject goVideoCount;
    public TextMeshProUGUI txtVideoCount;
    /// <summary>
    /// Text for the gem purchases left today; TxtCannotCost replaces the gem button when none are
    /// left.
    /// </summary>
    public TextMeshProUGUI TxtRemindCount;
    public TextMeshProUGUI TxtCannotCost;
}
