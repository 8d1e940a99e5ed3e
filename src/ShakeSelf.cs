using UnityEngine;
using DG.Tweening;

public class ShakeSelf : MonoBehaviour
{
    public Transform Shake_T;
    Tweener shakeTweener;
    /// <summary>
    /// Currently does nothing for either value of active.
    /// </summary>
    public void ActiveShake(bool active)
    {

    }
}
