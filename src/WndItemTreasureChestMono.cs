using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;

/// <summary>
/// Scene references for a chest tile; goTipFree can be left unset.
/// </summary>
public class WndItemTreasureChestMono : MonoBehaviour
{
    public TextMeshProUGUI txtTitle;

    public TextMeshProUGUI txtDesc;

    public TextMeshProUGUI txtGet;


    public TextMeshProUGUI txtResidual;

    [Space] public GameObject goBtnOpen;

    public TextMeshProUGUI txtOpen;

    public Image imgCost;
    public TextMeshProUGUI txtCost;

    [Space] public GameObject goBtnAdOpen;

    public TextMeshProUGUI txtAdOpen;
    public GameObject goTipFree;
    public TextMeshProUGUI txtTipFree;

    /// <summary>
    /// Everything under this mask stays ungreyed while the tile is on cooldown.
    /// </summary>
    [Space] public GameObject goCountDownMask;
    public TextMeshProUGUI txtCountDown;

    [Space] public TextMeshProUGUI txtGuarant;
}
