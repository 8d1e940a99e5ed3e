using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene references for the settings panel. The three language toggles are each handled on their
/// own by WndNewSetting.
/// </summary>
public class WndNewSettingMono : BaseMono
{
    public GameObject objClose;
    public GameObject objCloseBg;
    public Toggle objToggleMusic;
    public TextMeshProUGUI txtMusic_Language;
    public TextMeshProUGUI txtMusicState_Language;
    public Toggle objToggleMusicBg;
    public TextMeshProUGUI txtMusicBg_Language;
    public TextMeshProUGUI txtMusicBgState_Language;
    [Space]
    public TextMeshProUGUI txtLanguage;
    public Toggle objToggleChinese;
    public Toggle objToggleEnglish;
    public Toggle objToggleChinese2;
}
