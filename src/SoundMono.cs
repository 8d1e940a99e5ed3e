using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Same as PlaySound but plays regardless of fight state.
/// </summary>
public class SoundMono : MonoBehaviour, IPointerClickHandler
{
    public AudioClip EnableClip;
    public AudioClip ClickClip;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (ClickClip != null)
        {
            AudioManager.Instance.PlaySound(ClickClip);
        }
    }

    private void OnEnable()
    {
        if (EnableClip != null)
        {
            AudioManager.Instance.PlaySound(EnableClip);
        }
    }

}
