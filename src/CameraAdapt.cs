using UnityEngine;

/// <summary>
/// 摄像机规格，用于计算ortho值
/// </summary>
public static class CameraAdapt
{
    public static void CalcOrthographicSize(this Camera camera)
    {
        // Screens under 1.78:1 get 22 and taller ones get 23.
        if ((float)Screen.height / Screen.width < 1.78f)
        {
            camera.orthographicSize = 22;
        }
        else
        {
            camera.orthographicSize = 23;
        }
    }

}
