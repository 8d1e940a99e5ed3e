using UnityEngine;

public class FxDurationMono : MonoBehaviour
{
    public Animator animator;
    public float length;
    public void ChangeSpeed(float duration)
    {
        // Scales playback so a clip of the given length fits the duration, e.g. length 2 and
        // duration 1 gives speed 2; a zero duration gives infinity.
        animator.speed = length / duration;
    }
}
