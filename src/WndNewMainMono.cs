using System.Collections.Generic;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// View for the main hub. It holds scene references and builds the heavier panels only when they
/// are first read.
/// </summary>
public class WndNewMainMono : BaseMono
{
    //综合信息
    public GameObject Root;
    public TextMeshProUGUI txtLv;
    public TextMeshProUGUI txtExp;
    public Image imgExp;
    public Image ImgExpIcon;
    public List<GameObject> goEnergy;
    public Image ImgEnergy;
    public TextMeshProUGUI txtEnergy;
    public TextMeshProUGUI txtEnergyTime;
    public List<GameObject> goGold;
    public TextMeshProUGUI txtGold;
    public Image ImgGold;
    public GameObject goDiamond;
    public TextMeshProUGUI txtDiamond;
    public Image ImgDiamond;

    //底部栏
    [Space] public CanvasGroup root;
    public GameObject btnSetting;

    public GameObject btnEquip;
    public GameObject btnArmy;

    public TextMeshProUGUI TxtEquipCount;
    public TextMeshProUGUI TxtArmyCount;

    public TextMeshProUGUI TxtCurChapter;
    
    public GameObject btnLevel;
    public GameObject btnBattle;
    public TextMeshProUGUI txtBattleName_Language;
    public GameObject btnSeasonPass;
    public GameObject goSeasonPassRedPoint;

    public GameObject btnDailyBonus;
    public GameObject goDailyBonusRedPoint;
    [Space] public GameObject objParentFly;

    private WndNewMain main;
    /// <summary>
    /// Opening as an MDI window also runs the logic window's OnOpen, so the hub refreshes every
    /// time it is shown.
    /// </summary>
    public override void OpenAsMdiWnd()
    {
        base.OpenAsMdiWnd();
        WndNewMain.Instance.OnOpen();
    }

    private AllAliveCardPanel allAliveCardPanel;
    /// <summary>
    /// The panel is built on first read and reused after that. It is parented to this window, so it
    /// is destroyed along with it.
    /// </summary>
    public AllAliveCardPanel AllAliveCardPanel
    {
        get
        {
            if(allAliveCardPanel == null)
            {
                allAliveCardPanel = Instantiate(Loader.Get<GameObject>("Prefab/UI/AllAliveCardPanel2"), transform).GetComponent<AllAliveCardPanel>();
                allAliveCardPanel.transform.localPosition = new Vector3(0, 0, 0);
                // Init runs once, after the instance has been placed at the window origin.
                allAliveCardPanel.Init(0.8f, 100);
            }
            return allAliveCardPanel;
        }
    }

    private BottomExtPanel bottomExtPanel;
    public BottomExtPanel BottomExtPanel
    {
        get
        {
            if(bottomExtPanel == null)
            {
                bottomExtPanel = Instantiate(Loader.Get<GameObject>("Prefab/UI/BottomExtPanel3"), transform).GetComponent<BottomExtPanel>();
                bottomExtPanel.transform.localPosition = new Vector3(0, 0, 0);
                bottomExtPanel.Init("EventUIItem2");
            }
            return bottomExtPanel;
        }
    }

    private SelectCardPanel selectCardPanel;
    public SelectCardPanel SelectCardPanel
    {
        get
        {
            if (selectCardPanel == null)
            {
                selectCardPanel = Instantiate(Loader.Get<GameObject>("Prefab/UI/SelectCardPanel"), transform).GetComponent<SelectCardPanel>();
                // Card and event panels sit 300 units below the window centre, not at the origin
                // like the other panels.
                selectCardPanel.transform.localPosition = new Vector3(0, -300, 0);
                selectCardPanel.Init();
            }
            return selectCardPanel;
        }
    }

    private MapEventPanel mapEventPanel;
    public MapEventPanel MapEventPanel
    {
        get
        {
            if (mapEventPanel == null)
            {
                mapEventPanel = Instantiate(Loader.Get<GameObject>("Prefab/UI/MapEventPanel"), transform).GetComponent<MapEventPanel>();
                mapEventPanel.transform.localPosition = new Vector3(0, -300, 0);
                mapEventPanel.Init();
            }
            return mapEventPanel;
        }
    }

    /// <summary>
    /// Passes Unity's per-frame tick on to the logic window. The logic window is looked up from
    /// BaseWnd on the first frame and cached.
    /// </summary>
    private void Update()
    {
        if (main == null)
        {
            main = BaseWnd as WndNewMain;
        }
        main.Update();
    }

}
