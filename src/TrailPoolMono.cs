using UnityEngine;

/// <summary>
/// Clears the trail on disable so a pooled object reused elsewhere shows no streak from its old
/// position.
/// </summary>
public class TrailPoolMono : MonoBehaviour
{
    public TrailRenderer trail;

    private void OnDisable()
    {
        if (trail != null)
        {
            trail.Clear();
        }
        else
        {
            Debug.LogWarning(gameObject.name + " 拖尾引用没拖！！！");
        }
    }
}
