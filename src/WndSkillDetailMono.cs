using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene references for the skill detail window, filled in the inspector.
/// </summary>
public class WndSkillDetailMono : BaseMono
{
	public TextMeshProUGUI txtTitle;

	public GameObject btnClose;

	public Image imgTopicQuality;

	public WndItemSkill itemSkill;

	public TextMeshProUGUI txtStatus;

	public TextMeshProUGUI txtDesc;

	[Space]
	public TextMeshProUGUI txtTitle_Damage;

	public TextMeshProUGUI txtValue_Damage;

	public TextMeshProUGUI txtTitle_Range;

	public TextMeshProUGUI txtValue_Range;

	public TextMeshProUGUI txtTitle_CoolDown;

	public TextMeshProUGUI txtValue_CoolDown;

	[Space]
	public GameObject btnUpgrade;

	public TextMeshProUGUI txtUpgrade;

	public TextMeshProUGUI txtCost;

	/// <summary>
	/// Upgrade effect objects; the window hides all of them on open and restarts them after each
	/// successful upgrade.
	/// </summary>
	public List<GameObject> UpgradeFxs;
}
