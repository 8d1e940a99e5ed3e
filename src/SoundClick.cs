using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Values are matched to AudioManager sound names on click; Enable plays soundName when the object
/// is enabled instead.
/// </summary>
public enum SoundClickType
{
    Click = 0,
    Ok,
    Cancle,
    Fail,
    Tab,
    Enable
}

public class SoundClick : MonoBehaviour, IPointerClickHandler
{
    public string soundName;
    public SoundClickType SoundClickType;

    /// <summary>
    /// Plays the inspector soundName only for the Enable type.
    /// </summary>
    void OnEnable()
    {
        if (SoundClickType.Equals(SoundClickType.Enable) == true && !string.IsNullOrEmpty(soundName))
        {
            AudioManager.Instance.PlaySound(soundName);
        }
    }
    /// <summary>
    /// Overwrites soundName with the preset for the type, so for non-Enable types the inspector
    /// value is ignored.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (SoundClickType.Equals(SoundClickType.Click) == true)
        {
            soundName = AudioManager.Sound_Click;
        }
        else if (SoundClickType.Equals(SoundClickType.Ok) == true)
        {
            soundName = AudioManager.Sound_Ok;
        }
        else if (SoundClickType.Equals(SoundClickType.Cancle) == true)
        {
            soundName = AudioManager.Sound_Cancle;
        }
        else if (SoundClickType.Equals(SoundClickType.Fail) == true)
        {
            soundName = AudioManager.Sound_Fail;
        }
        else if (SoundClickType.Equals(SoundClickType.Tab) == true)
        {
            soundName = AudioManager.Sound_Tab;
        }

        if (SoundClickType.Equals(SoundClickType.Enable) == false)
        {
            AudioManager.Instance.PlaySound(soundName);
        }

    }
}
