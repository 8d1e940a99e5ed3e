using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// View references for the pass reward window. rewardMono is both the clone template and the first
/// pooled reward slot.
/// </summary>
public class WndPassRewardMono : BaseMono
{
    public GameObject btnClose;
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtDesc;
    [Space] public RectTransform rectContent;
    public WndItemLevelMono wndItemMono;
    public ScrollView scrollView;
    [Space]
    public TextMeshProUGUI txtReward;
    public Transform tranRewardGird;
    public WndItemRewardMono rewardMono;

    [Space]
    public TextMeshProUGUI txtRecvTip;
    public GameObject goRecv;
    public Button btnRecv;
    public TextMeshProUGUI txtRecv;

    public Button btnAdRecv;
    public TextMeshProUGUI txtAdRecv;

    public GameObject goRecv_IAP;
    public TextMeshProUGUI txtRecv_IAP;
}
