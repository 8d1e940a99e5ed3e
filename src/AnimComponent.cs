using UnityEngine;
using UnityEngine.UI;

public class AnimComponent {

    public PlaySound sound;
    public BtnScaleMono scale;
    public Button btn;

    /// <summary>
    /// Caches the optional sound, scale and button components; any of them may be null.
    /// </summary>
    public AnimComponent(GameObject go)
    {
        sound = go.GetComponent<PlaySound>();
        scale = go.GetComponent<BtnScaleMono>();
        btn = go.GetComponent<Button>();
    }
    public void SetActive(bool value)
    {
        if (sound)
        {
            sound.enabled = value;
        }
        if (scale)
        {
            scale.enabled = value;
        }
        if (btn)
        {
            btn.interactable = value;
        }
    }
}
