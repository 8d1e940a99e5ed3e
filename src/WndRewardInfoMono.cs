using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View references for the reward dialog. goBtn holds the claim buttons, and goSpace takes their
/// place in the info-only view.
/// </summary>
public class WndRewardInfoMono : BaseMono
{
    public TextMeshProUGUI txtTitle;

    public GameObject btnClose;

    public TextMeshProUGUI txtTip;

    public WndItemRewardMono wndItemReward;

    public GameObject goBtn;
    public GameObject btnAdRecv;
    public TextMeshProUGUI txtAdRecv;

    public GameObject btnRecv;
    public TextMeshProUGUI txtRecv;
    public GameObject goSpace;
}
