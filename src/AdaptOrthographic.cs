/*
 * Once on Awake, and only when AdaptCamera is set, sets that camera's orthographic size to PadSize
 * on tablets and to NormalSize otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class AdaptOrthographic : MonoBehaviour
{
    public Camera AdaptCamera;

    [Range(0, 100)] public int NormalSize;

    [Range(0, 100)] public int PadSize;

    void Awake()
    {
        if (AdaptCamera)
        {
            AdaptSize();
        }
    }

    void AdaptSize()
    {
        // If either size is zero, the camera keeps its current size.
        if (PadSize <= 0 || NormalSize <= 0)
            return;

        if (UIAdapt.isPad())
        {
            AdaptCamera.orthographicSize = PadSize;
        }
        else
        {
            AdaptCamera.orthographicSize = NormalSize;
        }
    }
}
