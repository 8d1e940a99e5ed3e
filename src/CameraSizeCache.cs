using System.Collections.Generic;
using UnityEngine;

public class CameraSizeCache : MonoBehaviour
{
    private Dictionary<Camera,float> CameraSize = new Dictionary<Camera,float>();
    public void AddCache(Camera camera)
    {
        if(camera == null)
        {
            return;
        }
        // Keeps the size at registration time, so each layout change starts from it again.
        CameraSize[camera] = camera.orthographicSize;
    }

    protected void OnRectTransformDimensionsChange()
    {
        foreach (var item in CameraSize)
        {
            var camera = item.Key;
            if (camera == null) continue;
            // The cached size is written back before CalcOrthographicSize, which then overwrites
            // it from the screen shape.
            camera.orthographicSize = item.Value;
            camera.CalcOrthographicSize();
        }
    }
}
