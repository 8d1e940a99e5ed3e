using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Collections.Generic;
using Valnotia.Timer;
using System.Linq;
using DG.Tweening;
using System;

/// <summary>
/// Battle-scene UI for the grid auto-battler. It reaches GameMode_Base.Ins directly and casts it to
/// GameMode_GridBattle in several methods, so those paths expect the grid mode to be active.
/// </summary>
public class FightSceneUI : MonoBehaviour
{
    #region 竞争对手 - 战斗场的界面

    /// <summary>
    /// Only the first instance registers itself. OnDestroy clears it, so a later scene's instance
    /// can take over.
    /// </summary>
    public static FightSceneUI Ins;

    public CombatConsole console;
    public ResultPanel resultPanel;
    public RecruitPanel recruitPanel;
    public ConfirmPanel confirmPanel;
    public InitialTeam initialTeam;

    [Space]
    public WndHintMono wndHintMono;

    public WndEventMono WndEventMono;

    [Header("Objects:")]
    public Animator endPanel;
    public Animator gamePanel;
    public Animator transition;
    [HideInInspector]
    public Animator cameraAnimator;
    [Space(5)]
    public GameObject characterPanel;
    public GameObject chooseUnitPanel;
    public GameObject chooseUnitPanel_root;
    public GameObject chooseUnitPanel_closeBtn;
    public GameObject button;
    public GameObject indicator;
    public GameObject gridCell;
    public Text coinTxt;
    public Image coinSliderImage;
    [Header("这里开始使用绑定事件的按钮")]
    public GameObject startButton;
    public GameObject clearButton;
    public GameObject retryButton;
    public GameObject restartButton;
    public GameObject eraseBtn;


    [Space(5)]
    public Image eraseButton;
    //FightSceneUI特有属性
    public Image battleIndicator;
    [Space(5)]
    public Dropdown speedSetting;

    // 竞争对手里面的一些重要ui这个脚本本身都有绑定
    [Space(5)]
    /// <summary>
    /// 整备界面的第二层 用来放置在这次战局中获取到的英雄、链接到了grid cell
    /// </summary>
    public Transform gridPanel;
    /// <summary>
    /// 用来代表遮盖-表示玩家所放置的单位
    /// </summary>
    public Transform gridArrow;

    #endregion

    #region  生命条区域
    [Header("真精彩啊23333")]
    public GameObject combatUIRoot;
    public GameObject hpUIRoot;

    #endregion 

    #region 左上角星UI
    public Transform StarUIRoot;
    #endregion

    #region 右上角生命值
    public Canvas CanvasHp;
    #endregion

    #region 据Ins的解释是竞争对手小队用来干什么的
    [HideInInspector]
    public List<Troop> troops;//用来管理角色晋升关系
    #endregion

    #region 委屈了this.eraseStartColor也没用上啊
    Color eraseStartColor;
    private Vector3 gridCenter;
    #endregion
    public GameObject unTouchMask;
    public GameObject gridRoot;
    public GameObject characterIconRoot;
    public Text characterLiveTxt;
    public GameObject skillButtonRoot;

    #region 公共属性
    public Canvas canvas;
    /// <summary>
    /// Enable is the inverse of the mask: setting it to false shows unTouchMask, which blocks input
    /// to the UI below it.
    /// </summary>
    public bool Enable
    {
        get
        {
            return !unTouchMask.activeSelf;
        }
        set
        {
            unTouchMask.SetActive(!value);
        }
    }
    #endregion

    /// <summary>
    /// Ins must be set before OnInit, because later calls in this class go through Ins.
    /// </summary>
    private void Awake()
    {
        if (Ins == null)
        {
            Ins = this;
        }

        OnInit();
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            WndUtil.OpenWnd("WndCemetery",canvas.transform);
        }
    }

    //初始化
    private void OnInit()
    {
        resultPanel.SetVisible(false);
        recruitPanel.SetVisible(false);
        // This subscribes to scene loads. The matching unsubscribe is in OnDestroy, so a destroyed
        // instance gets no callbacks.
        SceneManager.sceneLoaded += OnSceneLoaded;


        BaseWndSingleton<WndHint, WndHintMono>.Instance.OnInit(wndHintMono);
        BaseWndSingleton<WndEvent, WndEventMono>.Instance.OnInit(WndEventMono);
        // The event window is initialised and then closed at once, so it starts hidden.
        BaseWndSingleton<WndEvent, WndEventMono>.Instance.OnClose();

        MgrUIText.Instance?.Collecter(gameObject);
    }
    /// <summary>
    /// 当竞争对手被销毁
    /// </summary>
    void OnDestroy()
    {
        // Clearing the static reference lets the Awake of the next scene register its own
        // instance.
        Ins = null;
        SceneManager.sceneLoaded -= OnSceneLoaded;

    }
    // Use this for initialization
    void Start()
    {
        CommonFunction.SetButtonClick(startButton, (object go) =>
        {

            GameMode_Base.Ins.StartBattle(); // 调用开战按钮
        });

        CommonFunction.SetButtonClick(clearButton, (object go) =>
        {
            GameMode_Base.Ins.ClearData();
        });

        CommonFunction.SetButtonClick(retryButton, (object go) =>
        {
            GameMode_Base.Ins.RestartLevel();
        });

        CommonFunction.SetButtonClick(restartButton, (object go) =>
        {
            GameMode_Base.Ins.RestartLevel();
        });

        CommonFunction.SetButtonClick(eraseBtn, (object go) =>
        {
            GameMode_Base.Ins.ErasingMode();
        });

        // The close button acts by mode: normal battle refreshes its check button, and grid battle
        // closes the choose panel. Any other mode ignores the click.
        CommonFunction.SetButtonClick(chooseUnitPanel_closeBtn, (object go) =>
        {
            if (GameMode_Base.Ins is GameMode_NormalBattle)
            {
                (GameMode_Base.Ins as GameMode_NormalBattle).CheckButtonUpdate(true);
            }
            else if (GameMode_Base.Ins is GameMode_GridBattle)
            {
                GameMode_Base.Ins.CloseChoosePanel(true);
            }
        });

        // Old listeners are removed first so repeated Start calls never stack SetSpeed handlers.
        speedSetting.onValueChanged.RemoveAllListeners();
        speedSetting.onValueChanged.AddListener((v) =>
        {
            GameMode_Base.Ins.SetSpeed();
        });
    }

    /// <summary>
    /// Only additive loads start the game, and camera adaptation then runs on the newly loaded
    /// scene.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode loadingMode)
    {
        if (loadingMode == LoadSceneMode.Additive)
        {
            //接触自定义loading弹窗
            GameStart();
            SetGameCameraAdapt(scene);
        }
    }
    /// <summary>
    /// The stage list is rebuilt from 20 random stages for the current Level before the game
    /// branches into after-event or normal entry.
    /// </summary>
    private void GameStart()
    {
        //初始化关卡配置 抽卡池子初始化
        BaseRefDataSingleton<RefStageConfigList, StageConfigData>.Instance.refList = BaseRefDataSingleton<RefStageConfigList, StageConfigData>.Instance.RandomStageDatas2(20, BasePrefData<FightData>.Instance.Level);
        // After an event the day is not advanced; the stage opens directly.
        if (FightData.CombatAfterEvent)
        {
            OnToStage();
        }
        else
        {
            EnterLevel();
        }
    }

    /// <summary>
    /// The watch and selectCard arguments are not read in the shown body. Enemies are generated and
    /// stored before the stage window opens.
    /// </summary>
    public void OnToStage(bool watch = true, bool selectCard = true)
    {
        GameModel.Instance.ResetEveryDay();
        //保留敌方数据
        (GameMode_Base.Ins as GameMode_GridBattle).SetEnemies(BasePrefData<FightData>.Instance.GenerateEnemies());
        console.RefreshGold();
        console.RefreshLevel();
        console.EnableChoices(false);
        console.EnableSkill(false);
        WndUtil.OpenWnd("WndStage", Ins.transform);

        recruitPanel.OnOpen();
        recruitPanel.OnEnterStage();

        LoadingCanvas.Instance.Close();

        Ins.StarUIRoot.gameObject.SetActive(true);
        Ins.hpUIRoot.gameObject.SetActive(false);

        //播放Stage背景音乐
        AudioManager.Instance.PlayMusic(AudioManager.Bgm_Stage[UnityEngine.Random.Range(0, AudioManager.Bgm_Stage.Count)]);
    }

    /// <summary>
    /// When passLevel is true the day advances before the stage is entered. Passing false re-enters
    /// the same day.
    /// </summary>
    public void EnterLevel(bool watch = true, bool selectCard = true,bool passLevel=true)
    {
        if(passLevel){
            BasePrefData<FightData>.Instance.NextDay();
        }
        OnToStage(watch, selectCard);
        GameEventManager.Instance.OnBattleToStage();
        recruitPanel.BottomExtPanel.RefreshItems();
    }

    // 不打关卡的奇遇留在同一场景时调用的部分
    public void EnterLevelStatus2(bool fristDay=false)
    {
        GameMode_GridBattle battle = GameMode_Base.Ins as GameMode_GridBattle;
        battle.SetEnemies(BasePrefData<FightData>.Instance.GenerateEnemies());
        if (fristDay)
        {
            battle.StartRecordResume();
            StartBattle();
        }
        else
        {
            if (MapControler.Ins != null)
            {
                MapControler.Ins.Transition(false);
            }
            console.LevelTransition(false);
            RecruitmentForBattle();
        }
    }

    public void RecruitmentForBattle()
    {
        console.DissolveChoice(() =>
        {
            SingletonManager.Ins.SetBlur(false);
            Debug.LogWarning("奇遇完之后不需要再弹出整备界面了 而是需要进入下一关 但是不抽卡");
            // The day still advances, because passLevel keeps its default of true.
            Ins.EnterLevel(false, false);
                        
        });
    }

    /// <summary>
    /// Places a monster card on the grid team. Non-monster cards return false and change nothing.
    /// </summary>
    public bool AddUnit(FightUnit unit, int tipId = -1, bool refreshPlace = true)
    {
        if (unit.CardType != CardType.Monster)
        {
            return false;
        }
        GameMode_GridBattle gmg = (GameMode_Base.Ins as GameMode_GridBattle);
        // While the grid is in the Ready state, the grid is refreshed from every team position
        // before an automatic place is searched.
        if (gmg.battleState == BattleState.Ready)
        {
            List<int> pos = new List<int>();
            foreach (FightUnit u in BasePrefData<FightData>.Instance.Units)
            {
                pos.Add(u.Pos);
            }
            if (refreshPlace)
            {
                gmg.RefreshUnitGrid(pos);
            }
        }
        MonsterData data = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(unit.Id);
        //先占位置
        SinglePlace place = gmg.GetAutoNextPlace(data);
        if (place == null)
        {
            // A hint shows only for a positive tipId; the default of -1 stays silent.
            if (tipId > 0)
            {
                BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(tipId);
                return false;
            }
        }
        else
        {
            // The unit is removed from the bag before it is added to the team, so it is never held
            // in both.
            GameControl.Instance.RemoveBagUnit(unit.UId);
            GameControl.Instance.AddToTeam(unit, place.groupID);
            if (refreshPlace)
            {
                if (gmg.battleState == BattleState.Ready)
                {
                    gmg.RefreshUnitGrid(unit);
                }
            }

        }
        return true;
    }

    //卖出
    public void SellUnit(int pos)
    {
        // The factor 1f is the sell ratio passed to GameControl. The gold display is refreshed
        // after the sale.
        GameControl.Instance.SellUnit(pos, 1f);
        console.RefreshGold();
    }

    public void SellBagUnit(int uid)
    {

        GameControl.Instance.SellBagUnit(uid);
        console.RefreshGold();
        recruitPanel.PreBattlePanel.RefreshBag();
    }

    public void MoveTeamToBag(int pos, int uid)
    {
        // The bag view refreshes only inside the callback, after the data move has run.
        BasePrefData<FightData>.Instance.TeamToBag(pos, uid, (FightUnit _unit) =>
        {
            recruitPanel.PreBattlePanel.RefreshBag();
        });
    }

    public void MoveBagToTeam(int uid, int pos)
    {
        BasePrefData<FightData>.Instance.BagToTeam(uid, pos, (FightUnit _unit) =>
        {
            recruitPanel.PreBattlePanel.RefreshBag();
        });
    }

    public void MoveTeamToCemetery(int uid)
    {
        // A unit sent to the cemetery is also recorded in the day's cemetery list through the
        // callback.
        BasePrefData<FightData>.Instance.TeamToCemetery(uid, (FightUnit _unit) =>
        {
            GameModel.Instance.AddToCemeteryEveryDay(_unit);
        });
    }
    public void MoveCemeteryToBag(int uid)
    {
        BasePrefData<FightData>.Instance.CemeteryToBag(uid, (FightUnit _unit) =>
        {
            recruitPanel.PreBattlePanel.RefreshBag();
        });
    }
    //撤回
    public void ReturnToBag(int uid)
    {
        // Returning a unit reuses the drop-on-invalid-area path of the preparation panel.
        recruitPanel.PreBattlePanel.MouseUpOnInvalidArea(uid);
    }

    /// <summary>
    /// Entering battle hides the star UI and shows the health bar root. OnToStage reverses both.
    /// </summary>
    public void StartBattle()
    {
        console.goReturn.gameObject.SetActive(false);

        console.EnableSkill(true);

        (GameMode_Base.Ins as GameMode_GridBattle).StartBattle();
        Ins.StarUIRoot.gameObject.SetActive(false);
        Ins.hpUIRoot.gameObject.SetActive(true);
    }

    public void BattleEnd(bool victory)
    {
        console.goReturn.gameObject.SetActive(false);

        SingletonManager.Ins.SetBlur(true);
        console.EnableSkill(false);

        resultPanel.Open(GameControl.Instance.SetBattleResultType(victory));
    }

    public void BattleEndDestroy()
    {
        // GetComponentsInChildren includes the root itself and inactive children, so the root is
        // skipped and only its descendants are destroyed.
        Transform[] strs = StarUIRoot.GetComponentsInChildren<Transform>(true);
        for (int i = 0; i < strs.Length; i++)
        {
            if (strs[i] != StarUIRoot)
            {
                Destroy(strs[i].gameObject);
            }
        }
    }

    /// <summary>
    /// The add and num arguments are not read. Only the gold display is refreshed before cb runs.
    /// </summary>
    public void ProcessingCoin(bool add, int num, Action cb = null)
    {
        console.RefreshGold();
        cb?.Invoke();

    }

    protected Vector2 localPoint;
    /// <summary>
    /// 获取鼠标在画布中的本地坐标
    /// </summary>
    /// <returns></returns>
    public Vector2 GetMousePos()
    {
        // Without an assigned canvas, the first Canvas found on this object or its children is
        // used.
        if (canvas == null)
        {
            canvas = gameObject.GetComponentsInChildren<Canvas>()[0];
        }

        // A camera-space canvas converts with its own worldCamera, an overlay canvas with no
        // camera. For any other render mode the previous localPoint is returned unchanged.
        if (RenderMode.ScreenSpaceCamera == canvas.renderMode)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, canvas.worldCamera, out localPoint);
        }
        else if (canvas.renderMode == RenderMode.ScreenSpaceOverlay)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, null, out localPoint);
        }

        return localPoint;
    }

    /// <summary>
    /// 重置场景摄像机适配
    /// </summary>
    /// <param name="scene"></param>
    private void SetGameCameraAdapt(Scene scene)
    {
        GameObject[] roots = scene.GetRootGameObjects();
        foreach (GameObject root in roots)
        {
            // Only root objects whose name contains "Camera" and that carry a Camera component get
            // their orthographic size recalculated.
            if (root.name.Contains("Camera"))
            {
                Camera game = root.GetComponent<Camera>();
                if (game)
                {
                    CameraAdapt.CalcOrthographicSize(game);
                }
            }
        }
    }

    /// <summary>
    /// 整备区域点击了确定
    /// 处理结果
    /// </summary>
    /// <param name="fightUnit"></param>
    /// <param name="startCallback"></param>
    public int GetNewCard(FightUnit fightUnit,Action startCallback)
    {
        int result = BasePrefData<FightData>.Instance.TryCombineUnit2(fightUnit);
        // 没有合成，直接加到卡牌槽中
        if (result == 0)
        {
            AudioManager.Instance.PlaySound("getcard");
            BasePrefData<FightData>.Instance.AddToBag(fightUnit, (FightUnit _unit) =>
            {
                if (fightUnit.CardType == CardType.Monster)
                {
                    fightUnit.ResetHps();//加血
                }
                AddUnit(fightUnit, -1, false);
            });
        }
        // 在卡槽中合成
        else
        {

            // Every merge result heals the unit. Only results 2 and 4 also try to place it on the
            // grid.
            if (result == 1)
            {
                fightUnit.ResetHps();//加血
            }
            else if (result == 2)
            {
                fightUnit.ResetHps();//加血
                AddUnit(fightUnit, -1, false);
            }
            else if (result == 3)
            {
                fightUnit.ResetHps();//加血
            }
            else if (result == 4)
            {
                fightUnit.ResetHps();//加血
                AddUnit(fightUnit, -1, false);
            }
        }

        //刷新整备界面
        TimerManager.Instance.Excute(0.1f, () =>
        {
            startCallback?.Invoke();
        });
        Ins.recruitPanel.AllAliveCardPanel.RefreshByResult(result, fightUnit);
        Ins.recruitPanel.BottomExtPanel.RefreshItems();

        return result;
    }

    //过渡动画
    [Header("过渡动画时长")]
    public float duration = 0.5f;
}
