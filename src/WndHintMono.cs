using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene references for the hint toast.
/// </summary>
public class WndHintMono : BaseMono
{
    public GameObject objCloseBg;
    public TextMeshProUGUI txtMessage;
}
