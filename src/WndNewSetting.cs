using UnityEngine;

public class WndNewSetting : BaseWndSingleton<WndNewSetting, WndNewSettingMono>
{
    public override void OnInit(WndNewSettingMono _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.objClose, (obj) =>
        {
            OnClose();
        });
        CommonFunction.SetButtonClick(mono.objCloseBg, (obj) =>
        {
            OnClose();
        });
        // The music toggle drives music volume as 1 or 0. Turning it on restarts the main
        // background music and plays a click.
        mono.objToggleMusic.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                AudioManager.Instance.ChangeMusicVolume(1);
                AudioManager.Instance.PlaySound(AudioManager.Sound_Click,false);
                AudioManager.Instance.PlayMusic(AudioManager.Bgm_Main, true, true);
            }
            else
            {
                AudioManager.Instance.ChangeMusicVolume(0);
            }
            OnData();
        }
        );
        // This toggle drives the sound-effect volume. The click plays after the volume is
        // restored, so it can be heard.
        mono.objToggleMusicBg.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                AudioManager.Instance.ChangeSoundVolume(1);
                AudioManager.Instance.PlaySound(AudioManager.Sound_Click, false);
            }
            else
            {
                AudioManager.Instance.ChangeSoundVolume(0);
            }
            OnData();
        }
        );
        // Only the isOn branch acts. Switching off one language toggle does nothing, and the
        // toggle that turns on carries out the change.
        mono.objToggleChinese.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                // The early return stops a click and a global text refresh when the toggle is set
                // to the language already in use, as OnData does.
                if (GameSettings.SystemLanguage == "Chinese")
                {
                    return;
                }
                AudioManager.Instance.PlaySound(AudioManager.Sound_Click, false);
                GameSettings.SystemLanguage = "Chinese";
                OnRefreshLanguage();
            }
        }
        );
        mono.objToggleEnglish.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                if (GameSettings.SystemLanguage == "English")
                {
                    return;
                }
                AudioManager.Instance.PlaySound(AudioManager.Sound_Click, false);
                GameSettings.SystemLanguage = "English";
                OnRefreshLanguage();
            }
        });
        mono.objToggleChinese2.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                if (GameSettings.SystemLanguage == "Chinese2")
                {
                    return;
                }
                AudioManager.Instance.PlaySound(AudioManager.Sound_Click, false);
                GameSettings.SystemLanguage = "Chinese2";
                OnRefreshLanguage();
            }
        });
    }
    void OnRefreshLanguage()
    {
        OnData();
        // OnData runs first so this panel's own toggles and labels are current before every
        // listener re-reads its localized text.
        Messenger.Broadcast("RefreshLocalText");
    }
    public override void OnOpen()
    {
        base.OnOpen();
        OnData();

        
    }
    public override void OnClose()
    {
        AudioManager.Instance.PlaySound(AudioManager.Sound_Click, false);
        base.OnClose();
    }
    public void OnData()
    {
        // Setting isOn here fires the toggle listeners again. The language listeners return early
        // because the language already matches, and the audio listeners call OnData again once the
        // state is unchanged.
        mono.objToggleMusic.isOn = GameSettings.SystemBGM == 1;
        mono.objToggleMusicBg.isOn = GameSettings.SystemSoundFx == 1;
        mono.objToggleEnglish.isOn = GameSettings.SystemLanguage== "English";
        mono.objToggleChinese.isOn = GameSettings.SystemLanguage == "Chinese";
        mono.objToggleChinese2.isOn = GameSettings.SystemLanguage == "Chinese2";
        CommonFunction.SetTxt(mono.txtMusic_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1100));
        // The state label follows the toggle: 2022 when on, 2023 when off. The same pair is used
        // for sound effects.
        CommonFunction.SetTxt(mono.txtMusicState_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(mono.objToggleMusic.isOn? 2022: 2023));
        CommonFunction.SetTxt(mono.txtMusicBg_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(1101));
        CommonFunction.SetTxt(mono.txtMusicBgState_Language, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(mono.objToggleMusicBg.isOn ? 2022 : 2023));
        CommonFunction.SetTxt(mono.txtLanguage, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2024));

    }
}
