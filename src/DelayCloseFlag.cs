using System;
using UnityEngine;

public class DelayCloseFlag : MonoBehaviour
{
    public float DelayTime = 1;
    private float timing;
    public bool DestroyWhenOver;
    public Action DestroyWhenOverCallback;

    private void OnEnable()
    {
        timing = 0;
    }

    /// <summary>
    /// Counting starts on enable, so re-enabling restarts the full delay.
    /// </summary>
    void Update()
    {
        timing += Time.deltaTime;
        if (timing >= DelayTime)
        {
            if (DestroyWhenOver)
            {
                // Destroy takes effect at the end of the frame, so the callback still runs this
                // frame.
                Destroy(gameObject);
                if (DestroyWhenOverCallback != null)
                {
                    DestroyWhenOverCallback();
                }
            }
            else
            {
                gameObject.SetActive(false);
                // Reset so a later manual SetActive(true) starts a fresh delay.
                timing = 0;
            }
        }
    }

    /// <summary>
    /// Set a value above zero to shorten the remaining wait, e.g. 0.4 with DelayTime 1 leaves 0.6
    /// s.
    /// </summary>
    public void SetTiming(float timing)
    {
        this.timing = timing;
    }
}
