using UnityEngine;
using TMPro;

public class LanguageMono : MonoBehaviour
{
    public int Key;
    TextMeshProUGUI text;

    void Start()
    {
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
        RefreshLocalText();
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
    }

    void RefreshLocalText()
    {
        if (text == null)
        {
            text = GetComponent<TextMeshProUGUI>();
        }

        // Key 0 means no localized text, so the component keeps its existing content.
        if (text != null && Key != 0)
        {
            CommonFunction.SetTxt(text, Key);
        }
    }
}
