using UnityEngine;
using TMPro;

/// <summary>
/// 新手引导界面
/// </summary>

public class WndToutorialMono : BaseMono
{
	/// <summary>
	/// Hand pointer that CreateGuideHandAni moves and bounces.
	/// </summary>
	public RectTransform rectPoint;
    public RectTransform rectStep;
    public TextMeshProUGUI txtStep;
}
