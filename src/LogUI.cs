using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Log panel that persists across scene loads.
/// </summary>
public class LogUI : MonoBehaviour
{
    public GameObject CloseButton;
    public GameObject ClearButton;
    public Transform logParent_T;
    public Text logText;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
