using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
[RequireComponent(typeof(CanvasScaler))]
public class SetCanvasMatch : MonoBehaviour
{
    private CanvasScaler scaler;

    protected void OnRectTransformDimensionsChange()
    {
        if (scaler == null)
            scaler = transform.GetComponent<CanvasScaler>();
        // Pads match by height and other screens by width.
        scaler.matchWidthOrHeight = UIAdapt.isPad() ? 1 : 0;
    }
}
