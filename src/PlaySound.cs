using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Click and enable sounds play only while GameModel reports Fighting.
/// </summary>
public class PlaySound : MonoBehaviour,IPointerClickHandler
{
    public AudioClip EnableClip;
    public AudioClip ClickClip;
    private AudioClip playSoundByNameClip;
    private string playSoundName = "";

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!GameModel.Instance.Fighting)
        {
            return;
        }
        if (ClickClip != null)
        {
            AudioManager.Instance.PlaySound(ClickClip);
        }
    }

    private void OnEnable()
    {
        if (!GameModel.Instance.Fighting)
        {
            return;
        }
        if(EnableClip != null)
        {
            AudioManager.Instance.PlaySound(EnableClip);
        }
    }

    /// <summary>
    /// Caches the last clip loaded so repeated plays of the same name skip the load.
    /// </summary>
    public void PlaySoundByName(string name)
    {
        if (!GameModel.Instance.Fighting)
        {
            return;
        }
        if (playSoundName.Equals(name) == false)
        {
            playSoundName = name;
            playSoundByNameClip = Loader.Get<AudioClip>("Audio/Sound/" + name);
        }
        AudioManager.Instance.PlaySound(playSoundByNameClip);
    }
}
