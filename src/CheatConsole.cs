using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class CheatConsole : MonoBehaviour
{
    public static CheatConsole Instance;
    #region 基础 
    private List<GameObject> _childs;
    private List<MonoBehaviour> _items;
    public GameObject goBtn;

    [Header("主界面")]
    public GameObject goPanelMain;
    public GameObject goBtnCloseMain;
    [Space]
    public GameObject goBtnEnergy;
    public GameObject goBtnGold;
    public GameObject goBtnDiamond;
    public GameObject goBtnMat1;
    public GameObject goBtnMat2;
    public GameObject goBtnMat3;
    public GameObject goBtnMat4;
    public GameObject goBtnMat5;
    [Space]
    public Slider sliderLv;
    public Text txtSliderValue;
    public GameObject goBtnSetLv;
    [Space]
    public GameObject goBtnLevel;
    [Space]
    public GameObject goEquipToggle;
    public InputField inputFieldNumber;
    public GameObject goBtnAddItems;
    public GameObject goBtnClearSelected;

    [Header("战斗内")]
    public GameObject goPanelFight;
    public GameObject goBtnCloseFight;
    [Space]
    public Slider sliderTimeScale;
    public Text txtTimeScale;
    public Toggle toggleHitFix;
    public Toggle toggleGoldAnim;
    public Toggle toggleTopInfo;
    public Toggle toggleIgnoreDamage;
    public Toggle toggleHpBar;
    [Space]
    public Slider sliderSkillNum;
    public Text txtSkillNum;
    public Slider sliderSkillSpan;
    public Text txtSkillSpan;
    public GameObject goSkillButton;
    [Space]
    public GameObject goBtnClearSkill;
    public GameObject goSkillToggle;

    #endregion
    #region test
    //testing 入口
    private Action<object> funOpen;
    #endregion

    #region 基础数据
    /// <summary>
    /// Creates the console once and keeps it alive across scene loads; a later call does nothing
    /// while Instance is set.
    /// </summary>
    public static void Load()
    {
        if (Instance!=null)
        {
            return;
        }
        GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Canvas_Cheat"));
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        GameObject.DontDestroyOnLoad(go);
    }
    /// <summary>
    /// Static switches read by game code; they hold their values across scenes even with the
    /// console closed.
    /// </summary>
    public static int LevelId;
    public static bool HitFix = true;
    public static bool GoldAnim = true;
    public static bool IgnoreDamage = false;
    public static bool TopInfo = true;
    public static bool HpBar = true;
    public static float TimeScale = 1f;
    public static float SkillNum = 1f;
    public static float SkillSpan = 0.5f;

    void Start()
    {
        // The console starts hidden with both panels closed until it is opened again.
        Instance = this;
        gameObject.SetActive(false);
        goPanelFight.SetActive(false);
        goPanelMain.SetActive(false);
    }

    void Update()
    {
        // F runs the testing entry when one is set; otherwise an error is logged.
        if (Input.GetKeyDown(KeyCode.F))
        {
            if (funOpen!=null)
            {
                funOpen(null);  
            }
            else
            {
                Debug.LogError("未启用Testing功能");
            }
        }     
    }
    /// <summary>
    /// Mirrors the slider value into the label with the given format and optionally adds an extra
    /// listener; nothing is bound if either reference is missing.
    /// </summary>
    private void BindSliderText(Slider slider,Text txt,UnityAction<float> call = null,string format = "")
    {
        if (slider && txt)
        {
            slider.onValueChanged.AddListener((v) =>
            {
                txt.text = v.ToString(format);
            });
            if (call!=null)
            {
                slider.onValueChanged.AddListener(call);
            }
        }      
    }

    #endregion
}
