using UnityEngine;

public class ScaleTween : MonoBehaviour
{
    private float tweenerTime = 1;
    private Vector3 startScale;
    private Vector3 endScale;
    private float timeCounter;
    /// <summary>
    /// Each enable pops in from zero depth. Only z starts at 0, and x and y are already at the
    /// target. Whatever scale exists at enable becomes the target.
    /// </summary>
    private void OnEnable()
    {
        endScale= transform.localScale;
        startScale = new Vector3(endScale.x, endScale.y, 0);
        transform.localScale = startScale;
        timeCounter = 0;
    }
    private void Update()
    {
        if(timeCounter<tweenerTime)
        {
            timeCounter += Time.deltaTime;
            // The last step can overshoot 1. Lerp clamps, so the final scale is exactly endScale.
            float percent = timeCounter / tweenerTime;
            transform.localScale = Vector3.Lerp(startScale, endScale, percent);
        }
    }

    public void SetTweenerTime(float t)
    {
        tweenerTime = t;
    }
}
