/*
 * Plays a short open effect (scale up from zero) each time the component is enabled;
 * CloseAnimation scales the object back down and then calls the callback.
 */
using DG.Tweening;
using UnityEngine;

public class ActivateOnEnable : MonoBehaviour
{
    public float duration = 0.2f;

    void OnEnable()
    {
        transform.DOKill();
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, duration);
    }

    public void CloseAnimation(Callback callback)
    {
        transform.DOKill();
        transform.DOScale(Vector3.zero, duration).OnComplete(() =>
        {
            if (callback != null)
            {
                callback();
            }
        });
    }
}
