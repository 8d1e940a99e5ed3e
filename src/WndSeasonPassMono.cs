using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using Valnotia.Timer;
using SuperScrollView;

public class WndSeasonPassMono : BaseMono
{
    public TextMeshProUGUI txtTitle;

    [Header("关闭按钮")]
    public GameObject goClose;
    public TextMeshProUGUI txtClose;

    [Header("购买按钮")]
    public GameObject goPurchase;
    public TextMeshProUGUI txtName;
    public GameObject goPurchaseTip;
    public TextMeshProUGUI txtPurchase;

    [Header("倒计时")]
    public TextMeshProUGUI txtCountdown;

    [Header("经验条")]
    public TextMeshProUGUI txtPoint;
    public Slider sliderExp;
    public TextMeshProUGUI txtProgress;
    public TextMeshProUGUI txtLevel;

    [Header("选项卡")]
    public Toggle toggleTask;
    public TextMeshProUGUI txtTask;
    public Toggle toggleReward;
    public TextMeshProUGUI txtReward;
    public GameObject goRedPoint;
    public GameObject goRedPointTask;

    [Header("数据容器")]
    public ScrollRect scrollTask;
    public LoopGridView LoopGridView;
    public WndItemSPTaskMono wndItemSPTaskMono; //每个Item的预制体
    public ScrollRect scrollReward;
    public ScrollViewOptimizer_V SVO_Reward;
    public WndItemSPRewardMono wndItemSPRewardMono1; //每个Item的预制体
    public WndItemSPRewardMono wndItemSPRewardMono2; //每个Item的预制体

    [Header("奖励提示")]
    public GameObject goRewardTip;
    public Image ImgRewardTip;
    public TextMeshProUGUI txtRewardTip;

    [Header("UI特效")]
    public GameObject goRewardFx;
    public Transform tranFlyTo;
    public GameObject goUnlockFx;
    public GameObject unlockFx;
    public WndItemSPTaskMonoRefresh WndItemSPTaskMonoRefresh;

    public Image ImgSeasonPassIcon;
    public Image ImgSeasonPassIcon2;

    //解锁
    protected bool unlockFlag = false;
    private bool flag = false;
    private long indexTimer = 0;

    /// <summary>
    /// Plays the unlock effect only when UnLock has just turned true since the last call, and never
    /// on the first call after the window is created (flag is false then), so reopening an
    /// already-bought pass does not replay it.
    /// </summary>
    public void UpdateImgSeasonPassDisplay()
    {
        if (unlockFlag != BasePrefData<SeasonPass>.Instance.UnLock && BasePrefData<SeasonPass>.Instance.UnLock && flag)
        {
            unlockFx.gameObject.SetActive(true);
            goPurchase.gameObject.SetActive(false);
            AudioManager.Instance.PlaySound("sfx_SCastEffB_linghunposui", false);
            // The purchase area is hidden while the effect plays and shown again after one second;
            // the timer id is kept so OnDestroy can stop it if the window goes away first.
            indexTimer = TimerManager.Instance.Excute(1f, () =>
            {
                goPurchase.gameObject.SetActive(true);
            });
        }

        // Set after the check above, so the first call only records the current state.
        if (!flag) { flag = true; }

        // The pass icons are greyed while the pass is locked and shown in colour once it is
        // unlocked.
        CommonFunction.SetGray2Enable(ImgSeasonPassIcon.gameObject, BasePrefData<SeasonPass>.Instance.UnLock ? false : true);
        CommonFunction.SetGray2Enable(ImgSeasonPassIcon2.gameObject, BasePrefData<SeasonPass>.Instance.UnLock ? false : true);

        // Stored last so the next call can tell whether UnLock changed in between.
        unlockFlag = BasePrefData<SeasonPass>.Instance.UnLock;
        CommonFunction.SetTxt(txtName, unlockFlag ? 2124 : 2302);
    }

    public override void OpenAsMdiWnd()
    {
        base.OpenAsMdiWnd();

        BaseWndSingleton<WndSeasonPass, WndSeasonPassMono>.Instance.OnOpen();

        // Both scroll views are registered, so dragging works on whichever tab is showing.
        ScrollRepeater.RegistOnDrag(this, scrollTask, false);
        ScrollRepeater.RegistOnDrag(this, scrollReward, false);
    }

    public void Update()
    {
        // Pressing H forces a task refresh, the same one that the RefreshSeasonTask message
        // triggers.
        if (Input.GetKeyDown(KeyCode.H))
        {
            WndItemSPTaskMonoRefresh.Refresh();
        }
    }

    /// <summary>
    /// Listeners are added on enable and removed on disable in matching pairs, so a hidden window
    /// gets no refresh messages and no listener is registered twice.
    /// </summary>
    private void OnEnable()
    {
        Messenger<int>.AddListener("RefreshSeasonTask", OnRefresh);
        Messenger.AddListener("RefreshTaskRedPoint", RefreshTaskRedPoint);
    }

    private void OnDisable()
    {
        Messenger<int>.RemoveListener("RefreshSeasonTask", OnRefresh);
        Messenger.RemoveListener("RefreshTaskRedPoint", RefreshTaskRedPoint);
    }

    /// <summary>
    /// The count argument is not used; any RefreshSeasonTask message redraws the tasks, the red
    /// points and the pass display.
    /// </summary>
    private void OnRefresh(int count)
    {
        WndItemSPTaskMonoRefresh.Refresh();

        //检查任务奖励领取
        RefreshTaskRedPoint();
        //检查是否有奖励领取
        GameControl.Instance.CheckRelicRedPoint();
        UpdateImgSeasonPassDisplay();
    }

    /// <summary>
    /// 刷新任务可领取提示
    /// </summary>
    public void RefreshTaskRedPoint()
    {
        // The red point shows whenever at least one task reward can be claimed.
        goRedPointTask.SetActive(GameControl.Instance.GetCanGetTaskRewardNum() == 0 ? false : true);
    }

    private void OnDestroy()
    {
        // Zero means no timer was started, so only a real timer is stopped.
        if (indexTimer != 0)
        {
            TimerManager.Instance.Stop(indexTimer);
        }
    }
}
