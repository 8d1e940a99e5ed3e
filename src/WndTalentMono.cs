using UnityEngine;
using TMPro;

public class WndTalentMono : BaseMono
{
    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtDesc;
    public Transform gridTalent;

    public TextMeshProUGUI txtStatus;
    [Space]
    public GameObject btnUpgrade;
    public TextMeshProUGUI txtUpgrade;
    public TextMeshProUGUI txtCost;
    public GameObject btnAdUpgrade;
    public TextMeshProUGUI txtAdUpgrade;
    public TextMeshProUGUI txtLockStatus;

    [Space]
    public GameObject goDock;
    public GameObject goDetail;
    public Transform transformPoint;
    public TextMeshProUGUI txtDetail;

    /// <summary>
    /// When opened as an MDI tab, the singleton's OnOpen is run so the texts and status refresh.
    /// </summary>
    public override void OpenAsMdiWnd()
    {
        BaseWndSingleton<WndTalent, WndTalentMono>.Instance.OnOpen();
    }

    public override void OnMdiSelected(bool value)
    {
        base.OnMdiSelected(value);
        BaseWndSingleton<WndTalent, WndTalentMono>.Instance.OnMdiSelected(value);
    }
}
