using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

/// <summary>
/// View fields for the pass unlock window; the controller sets the cost text and button state.
/// </summary>
public class WndSeasonPassUnlockMono : BaseMono
{
    public GameObject btnClose;

    public GameObject btnUnlock;
    public Image imgUnlockCost;
    public TextMeshProUGUI txtUnlockCost;
}
