/*
 * Stops this GameObject's AudioSource through AudioManager once the delay given to DestroyDelay
 * has passed.
 */
using System.Collections;
using UnityEngine;

public class SoundDuration : MonoBehaviour
{
    public float _destroyTime;

    public void DestroyDelay(float delay)
    {
        base.StopCoroutine("Destroy");
        _destroyTime = delay;
        // A delay of zero or less starts no timer, so the sound keeps playing.
        if (_destroyTime > 0f)
        {
            base.StartCoroutine("Destroy");
        }
    }

    private IEnumerator Destroy()
    {
        yield return new WaitForSeconds(_destroyTime);
        AudioManager.Instance.StopSound(GetComponent<AudioSource>());
    }
}
