// Stand-in for the MobilePostProcessing camera effect: renders nothing, holds the values the game sets.
using UnityEngine;

public class MobilePostProcessing : MonoBehaviour
{
    public Material material;
    public float BlurAmount;
    public bool ImageFiltering;
    public float Contrast;
    public float Brightness;
    public float Saturation;
    public float Exposure;
    public float Gamma;
}
