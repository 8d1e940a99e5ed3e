using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndCardDetailMono : BaseMono
{
    public TextMeshProUGUI txtTitle;
    public GameObject btnClose;
    public Image imgTopicQuality;

    /// <summary>
    /// Embedded tile; its fragment slider also decides whether upgrading is allowed.
    /// </summary>
    public WndItemCard itemCard;
    public TextMeshProUGUI txtStatus;
    public TextMeshProUGUI txtDesc;

    [Space]
    public TextMeshProUGUI txtTitle_Hp;
    public TextMeshProUGUI txtValue_Hp;
    public TextMeshProUGUI txtTitle_Damage;
    public TextMeshProUGUI txtValue_Damage;
    public TextMeshProUGUI txtTitle_Skill;
    public TextMeshProUGUI txtValue_Skill;
    public TextMeshProUGUI txtTitle_AtkSpd;
    public TextMeshProUGUI txtValue_AtkSpd;
    public TextMeshProUGUI txtTitle_MoveSpd;
    public TextMeshProUGUI txtValue_MoveSpd;
    public TextMeshProUGUI txtTitle_AtkRange;
    public TextMeshProUGUI txtValue_AtkRange;
    public TextMeshProUGUI txtTitle_UnitNum;
    public TextMeshProUGUI txtValue_UnitNum;

    [Space]
    public GameObject btnUpgrade;
    public TextMeshProUGUI txtUpgrade;
    public TextMeshProUGUI txtCost;
    /// <summary>
    /// Effects restarted on each successful upgrade and hidden when the window opens.
    /// </summary>
    public List<GameObject> UpgradeFxs;
}
