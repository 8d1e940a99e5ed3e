using UnityEngine;
using TMPro;

public class MgrUIText : MonoBehaviour
{
    public static MgrUIText Instance;

    public TMP_FontAsset fontDefault;

    public TMP_FontAsset fontzhTW;

    protected TextMeshProUGUI[] texts; 

    /// <summary>
    /// The first instance wins; later ones leave the static reference untouched.
    /// </summary>
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void RefreshFont()
    {
        if (texts == null)
        {
            return;
        }
        TMP_FontAsset font = GetFont();
        // Entries are skipped if destroyed since collection, because the array is captured once.
        foreach (var text in texts)
        {
            if (text == null)
            {
                continue;
            }
            text.font = font;
        }
    }

    public TMP_FontAsset GetFont()
    {
        // Only this language value selects the traditional-Chinese font; every other setting uses
        // the default.
        if (GameSettings.SystemLanguage == "Chinese2")
        {
            return fontzhTW;
        }
        return fontDefault;
    }

    /// <summary>
    /// Replaces any earlier collection, so only texts under the latest target are refreshed on a
    /// language change.
    /// </summary>
    public void Collecter(GameObject target)
    {
        texts = target.GetComponentsInChildren<TextMeshProUGUI>(true);
        RefreshFont();
    }

    void Start()
    {
        Messenger.AddListener("RefreshLocalText", RefreshFont);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("RefreshLocalText", RefreshFont);
    }
}
