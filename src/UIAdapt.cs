using UnityEngine;

/// <summary>
/// UI屏幕适配，开关为Canvas配套的Canvas Scaler组件，此脚本分辨条件是大于短屏率
/// </summary>
public class UIAdapt
{
    public static float GetOffsetHeight()
    {
        return Screen.safeArea.y;
    }

    public static bool isPad()
    {
        // Taller than 1.7:1 counts as a phone, so 1920x1080 at about 1.78 is not a pad.
        return (float)Screen.height / Screen.width < 1.7f; ;
    }
}
