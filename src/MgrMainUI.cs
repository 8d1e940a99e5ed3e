using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.U2D;


/// <summary>
/// Main-menu root: wires each window singleton to its scene component and lazily creates the popup
/// panels under itself.
/// </summary>
public class MgrMainUI : MonoBehaviour
{
    public static MgrMainUI Ins { get; private set; }
    AudioListener _uiListener;
    public AudioListener UIListener
    {
        get
        {
            // Cached after the first lookup; stays null, and the lookup repeats, while no listener
            // exists in the scene.
            if (_uiListener == null)
            {
                _uiListener = FindObjectOfType<AudioListener>();
            }
            return _uiListener;
        }
    }

    public RectTransform TopPanel;
    public ScrollPanel scrollPanel;
    public ScrollRect ScrollRect;
    public RectTransform ViewPort;
    public RectTransform Content;
    public CanvasGroup topPanelCg;
    
    public SpriteAtlas atlas;

    [Space]
    public WndNewMainMono wndNewMainMono;

    public WndNewSettingMono wndNewSettingMono;
    [Space]
    public WndNewConfirmationMono wndNewConfirmationMono;
    public WndHintMono wndNewHintMono;
    [Space]
    public WndAdShopMono wndAdShopMono;
    public WndChestRewardMono wndChestRewardMono;
    public WndSeasonPassMono wndSeasonPassMono;
    public WndSeasonPassUnlockMono wndSeasonPassUnlockMono;
    public WndRewardInfoMono wndRewardInfoMono;
    public WndTimerTaskMono wndTimerTaskMono;
    public WndToutorialMono wndToutorialMono;
    public WndReturnGameMono wndReturnGameMono;
    public WndCurrencyExchangeMono wndCurrencyExchangeMono;
    public WndCardMono wndCardMono;
    public WndSkillMono wndSkillMono;
    public WndTalentMono wndTalentMono;
    public WndTalentResultMono wndTalentResultMono;

    public ChestOpenPanel ChestOpenPanel
    {
        get
        {
            // Created on first access from a Resources prefab and parented under this object, so
            // the instance goes away with the menu.
            if (chestOpenPanel == null)
            {
                chestOpenPanel = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/ChestOpenPanel")).GetComponent<ChestOpenPanel>();
                chestOpenPanel.transform.SetParent(Ins.transform);
                chestOpenPanel.transform.localScale = Vector3.one;
                chestOpenPanel.transform.localPosition = Vector3.zero;
            }
            return chestOpenPanel;
        }
    }

    public SelectGoToWarPanel SelectGoToWarPanel
    {
        get
        {
            if (selectGoToWarPanel == null)
            {
                selectGoToWarPanel = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/SelectGoToWarPanel")).GetComponent<SelectGoToWarPanel>();
                selectGoToWarPanel.transform.SetParent(Ins.transform);
                selectGoToWarPanel.transform.localScale = Vector3.one;
                selectGoToWarPanel.transform.localPosition = Vector3.zero;
                // Goes through the property, which now sees the assigned field and returns it
                // without re-instantiating.
                SelectGoToWarPanel.Init();
            }
            return selectGoToWarPanel;
        }
    }

    public LevelUpPanel LevelUpPanel
    {
        get
        {
            if (levelUpPanel == null)
            {
                levelUpPanel = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/LevelUpPanel")).GetComponent<LevelUpPanel>();
                levelUpPanel.transform.SetParent(Ins.transform);
                levelUpPanel.transform.localScale = Vector3.one;
                levelUpPanel.transform.localPosition = Vector3.zero;
            }
            return levelUpPanel;
        }
    }

    public GetCardPackagePanel GetCardPackagePanel
    {
        get
        {
            if (getCardPackagePanel == null)
            {
                getCardPackagePanel = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/GetCardPackagePanel")).GetComponent<GetCardPackagePanel>();
                getCardPackagePanel.transform.SetParent(Ins.transform);
                getCardPackagePanel.transform.localScale = Vector3.one;
                getCardPackagePanel.transform.localPosition = Vector3.zero;
            }
            return getCardPackagePanel;
        }
    }

    ChestOpenPanel chestOpenPanel;
    SelectGoToWarPanel selectGoToWarPanel;
    LevelUpPanel levelUpPanel;
    GetCardPackagePanel getCardPackagePanel;

    public UISceneFadeMono UISceneFadeMono;

    /// <summary>
    /// Awake sets the singleton before any Start, so other components may read Ins from their own
    /// Start.
    /// </summary>
    void Awake()
    {
        Ins = this;
    }

    void Start()
    {
        PlayBGM();

        scrollPanel.gameObject.SetActive(true);
        scrollPanel.Init();

        // Windows are bound before data loads; anything that needs reference data waits in the
        // loaded callback below.
        OnInit();

        // data 加载完成后
        MgrRefData.Ins.SetOnLoaded(() =>
        {
            // Season pass data and the tutorial check need the reference tables, so they run only
            // after loading.
            BasePrefData<SeasonPass>.Instance.Init();

            scrollPanel.SetActive();
            WndToutorial.CheckStep();

            // Fonts are applied to every text under this menu, inactive ones included, after
            // windows have been set up.
            MgrUIText.Instance.Collecter(gameObject);
        });

        Messenger.AddListener("ON_START_GUIDE", OnStartGuide);
        Messenger.AddListener("ON_END_GUIDE", OnEndGuide);

        // Scrolling starts disabled; nothing in this class turns it back on.
        SetScrollEnable(false);
    }

    void OnStartGuide()
    {

    }

    void SetScrollEnable(bool enable)
    {
        ScrollPanel.instance.listener.Enabled = enable;
        ScrollRect.enabled = enable;

        // The ad shop scroller may not exist yet, so only the main scroll is toggled in that case.
        if (wndAdShopMono.ScrollRepeater == null)
        {
            return;
        }
        wndAdShopMono.ScrollRepeater.enabled = enable;
        wndAdShopMono.ScrollRepeater.Listener.enabled = enable;
        wndAdShopMono.ScrollRect.enabled = enable;
    }

    void OnEndGuide()
    {

    }

    void PlayBGM()
    {
        AudioManager.Instance.PlayMusic(AudioManager.Bgm_Main, true, true, true);
    }

    /// <summary>
    /// Timer-task and tutorial components are optional in the scene; the other windows must be
    /// assigned or OnInit receives null.
    /// </summary>
    void OnInit()
    {
        WndNewMain.Instance.OnInit(wndNewMainMono);
        WndNewSetting.Instance.OnInit(wndNewSettingMono);
        WndNewSetting.Instance.OnData();
        WndNewConfirmation.Instance.OnInit(wndNewConfirmationMono);
        WndHint.Instance.OnInit(wndNewHintMono);
        WndAdShop.Instance.OnInit(wndAdShopMono);
        WndChestReward.Instance.OnInit(wndChestRewardMono);
        WndSeasonPass.Instance.OnInit(wndSeasonPassMono);
        WndSeasonPassUnlock.Instance.OnInit(wndSeasonPassUnlockMono);
        WndRewardInfo.Instance.OnInit(wndRewardInfoMono);
        if (wndTimerTaskMono != null)
            WndTimerTask.Instance.OnInit(wndTimerTaskMono);
        if (wndToutorialMono != null)
            WndToutorial.Instance.OnInit(wndToutorialMono);
        WndReturnGame.Instance.OnInit(wndReturnGameMono);
        WndCurrencyExchange.Instance.OnInit(wndCurrencyExchangeMono);
        WndCard.Instance.OnInit(wndCardMono);
        WndSkill.Instance.OnInit(wndSkillMono);
        WndTalent.Instance.OnInit(wndTalentMono);
        WndTalentResult.Instance.OnInit(wndTalentResultMono);
    }

    void OnDestroy()
    {
        WndNewMain.Instance.OnDestroy();
        WndNewSetting.Instance.OnDestroy();
        WndNewConfirmation.Instance.OnDestroy();
        WndHint.Instance.OnDestroy();
        WndAdShop.Instance.OnDestroy();
        WndChestReward.Instance.OnDestroy();
        WndSeasonPass.Instance.OnDestroy();
        WndSeasonPassUnlock.Instance.OnDestroy();
        WndRewardInfo.Instance.OnDestroy();
        WndTimerTask.Instance.OnDestroy();
        if (WndToutorial.Instance != null)
            WndToutorial.Instance.OnDestroy();
        WndReturnGame.Instance.OnDestroy();
        WndTalent.Instance.OnDestroy();
        WndTalentResult.Instance.OnDestroy();
        WndCurrencyExchange.Instance.OnDestroy();
        WndCard.Instance.OnDestroy();
        WndSkill.Instance.OnDestroy();

        Messenger.RemoveListener("ON_START_GUIDE", OnStartGuide);
        Messenger.RemoveListener("ON_END_GUIDE", OnEndGuide);
    }

    public void SetTopPanelEnable(bool value)
    {
        // Both groups fade over 0.3 s; alpha alone changes, so input blocking stays as set on the
        // groups.
        topPanelCg.DOFade(value ? 1 : 0, 0.3f);
        wndNewMainMono.root.DOFade(value ? 1 : 0, 0.3f);
    }

    public Sprite GetSprite(string name)
    {
        // Returns null when no atlas is assigned or the name is absent from it.
        return atlas?.GetSprite(name);
    }

    public void Update()
    {
    }
}
