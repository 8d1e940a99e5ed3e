using UnityEngine;
using TMPro;

/// <summary>
/// Scene references for the talent result popup.
/// </summary>
public class WndTalentResultMono : BaseMono
{
    public WndItemTalent itemTalent;
    public GameObject btnClose;
    public TextMeshProUGUI txtClose;
    public GameObject btnRetry;
    public TextMeshProUGUI txtRetry;
}
