using UnityEngine;

public class PlaySound2 : MonoBehaviour
{
    public bool Loop;
    public string Name;
    private AudioSource source;
    /// <summary>
    /// Skipped outside fights, so source can be null or from an earlier enable when OnDisable runs.
    /// </summary>
    private void OnEnable()
    {
        if (!GameModel.Instance.Fighting)
        {
            return;
        }
        source = AudioManager.Instance.PlaySound(Name, Loop);
    }

    public void OnDisable()
    {
        AudioManager.Instance.StopSound(source);
    }


}
