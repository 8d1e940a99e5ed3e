using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using SuperScrollView;
using UnityEngine;
using UnityEngine.UI;

public class WndSeasonPass : BaseWndSingleton<WndSeasonPass, WndSeasonPassMono>
{
    private CanvasGroup cgReward;
    private CanvasGroup cgTask;

    public NewChestPanel NewChestPanel
    {
        get
        {
            if (newChestPanel == null)
            {
                newChestPanel = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/NewChestPanel"))
                    .GetComponent<NewChestPanel>();
            }

            // Reparenting and resetting the transform on every access keep the panel attached to
            // this window even though it is created only once.
            newChestPanel.transform.SetParent(mono.transform);
            newChestPanel.transform.localScale = Vector3.one;
            newChestPanel.transform.localPosition = Vector3.zero;
            return newChestPanel;
        }
    }

    private NewChestPanel newChestPanel;
    private bool hasInit;

    public override void OnInit(WndSeasonPassMono _T2)
    {
        base.OnInit(_T2);
        mono.wndItemSPTaskMono.gameObject.SetActive(false);
        CommonFunction.SetButtonClick(mono.goClose, (obj) => { OnClose(); });
        CommonFunction.SetButtonClick(mono.goPurchase, PurchaseOnClick);
        mono.toggleReward.onValueChanged.AddListener(ToggleOnValueChanged2);
        mono.toggleTask.onValueChanged.AddListener(ToggleOnValueChanged2);
        CommonFunction.SetButtonClick(mono.goRewardTip, RewardTipOnClick);
        lstTip.Clear();
        taskLst.Clear();
        rewardLst.Clear();
        mono.SVO_Reward.Clear();
        mono.SVO_Reward.Init(MgrMainUI.Ins.transform.parent);
        mono.scrollReward.onValueChanged.AddListener(GridRewardOnValueChanged);
        // A CanvasGroup is added each time this runs, so it relies on OnInit being called only
        // once per window.
        cgReward = mono.scrollReward.gameObject.AddComponent<CanvasGroup>();
        cgTask = mono.scrollTask.gameObject.AddComponent<CanvasGroup>();

        ToggleOnValueChanged(true);
        hasInit = false;
        hasTaskLoaded = false;
        hasRewardLoaded = false;
        mono.goRewardFx.SetVisible(false);
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger<string>.AddListener("RefreshRedDot_SEASONPASS", RefreshSPRedDot);
        Messenger<string>.AddListener("RefreshRedDot_TASK", RefreshTaskRedDot);
        Messenger.AddListener("RefreshSeasonInfo", RefreshSeasonInfo);
        Messenger.AddListener("RefreshSeasonReward", RefreshSeasonReward);
        Messenger.AddListener("UnlockSeason", RefreshSeasonState);
        Messenger<int[]>.AddListener("UpdateSeasonLevelSlider", UpdateSeasonLevelSlider);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger<string>.RemoveListener("RefreshRedDot_SEASONPASS", RefreshSPRedDot);
        Messenger<string>.RemoveListener("RefreshRedDot_TASK", RefreshTaskRedDot);
        Messenger.RemoveListener("RefreshSeasonInfo", RefreshSeasonInfo);
        Messenger.RemoveListener("RefreshSeasonReward", RefreshSeasonReward);
        Messenger.RemoveListener("UnlockSeason", RefreshSeasonState);
        Messenger<int[]>.RemoveListener("UpdateSeasonLevelSlider", UpdateSeasonLevelSlider);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        RefreshLocalText();
        // Setting isOn raises onValueChanged, which switches to the task page.
        mono.toggleTask.isOn = true;
        mono.goRewardTip.SetActive(false);
        // Called once here so the countdown is filled right away instead of after the first
        // one-second tick.
        SeasonCountdown();
        if (timer == null)
        {
            timer = Timer.AddTimer(1.0f, "SeasonCountdown", true).OnCompleted(SeasonCountdown);
        }

        RefreshUnlockState();
        BasePrefData<SeasonPass>.Instance.CheckSeasonRewardState();
    }

    private void SetLocalText()
    {
        CommonFunction.SetTxt(mono.txtTitle, 2110);
        CommonFunction.SetTxt(mono.txtPurchase, 2112);
        CommonFunction.SetTxt(mono.txtPoint, 2116);
        CommonFunction.SetTxt(mono.txtTask, 2117);
        CommonFunction.SetTxt(mono.txtReward, 2118);
        CommonFunction.SetTxt(mono.txtClose, 2044);
    }

    private void RefreshLocalText()
    {
        SetLocalText();
        RefreshSeasonInfo();
        currentTip = 0;
        if (mono.toggleReward.isOn)
        {
            GridRewardOnValueChanged(Vector2.zero);
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        if (timer != null)
        {
            Timer.DelTimer(timer);
            timer = null;
        }
    }

    private void PurchaseOnClick(object obj)
    {
        if (BasePrefData<SeasonPass>.Instance.UnLock)
        {
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(40045);
            return;
        }

        BaseWndSingleton<WndSeasonPassUnlock, WndSeasonPassUnlockMono>.Instance.OnOpen();
    }

    private void RefreshUnlockState()
    {
        mono.goPurchaseTip.SetVisible(!BasePrefData<SeasonPass>.Instance.UnLock);
    }

    private void RefreshSeasonState()
    {
        RefreshUnlockState();
        PlayUnlockAni();
    }

    private void ToggleOnValueChanged2(bool value)
    {
        ToggleOnValueChanged(value);
    }

    /// <summary>
    /// Switching toggles raises this twice, once with false for the toggle being turned off and
    /// once with true for the one being turned on. Only the true call does the work, and it reads
    /// both toggles.
    /// </summary>
    private void ToggleOnValueChanged(bool value)
    {
        if (value)
        {
            // Pages are hidden with CanvasGroup alpha and raycast blocking rather than being
            // deactivated, so their items keep their layout and scroll state.
            if (mono.toggleReward.isOn)
            {
                cgReward.alpha = 1;
                cgReward.blocksRaycasts = true;
            }
            else
            {
                cgReward.alpha = 0;
                cgReward.blocksRaycasts = false;
            }

            if (mono.toggleTask.isOn)
            {
                cgTask.alpha = 1;
                cgTask.blocksRaycasts = true;
            }
            else
            {
                cgTask.alpha = 0;
                cgTask.blocksRaycasts = false;
            }

            if (mono.toggleReward.isOn)
            {
                if (currentTip > 0)
                {
                    RefreshRewardTip(currentTip);
                }

                if (!hasRewardLoaded)
                {
                    FillData_Reward();
                }
                else
                {
                    RefreshSeasonReward();
                }
            }
            else
            {
                // Leaving the reward page hides the tip and every reward effect.
                RefreshRewardTip(0);

                foreach (var item in rewardLst)
                {
                    item.goFx.SetVisible(false);
                }
            }
        }
    }

    private void SetSeasonLevel()
    {
        if (!hasInit)
        {
            // Lv is zero-based. The displayed level and the config row are both Lv + 1. A missing
            // row is shown as a full bar with no text.
            var level = BasePrefData<SeasonPass>.Instance.Lv + 1;
            CommonFunction.SetTxt(mono.txtLevel, level.ToString());
            var data = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Get(level);
            if (data == null)
            {
                CommonFunction.SetTxt(mono.txtProgress, string.Empty);
                mono.sliderExp.value = 1;
            }
            else
            {
                CommonFunction.SetTxt(mono.txtProgress,
                    $"{BasePrefData<SeasonPass>.Instance.Point}/{data.Points}");
                mono.sliderExp.value = (float)BasePrefData<SeasonPass>.Instance.Point / data.Points;
            }

            hasInit = true;
        }
    }

    private void UpdateSeasonLevelSlider(int[] data)
    {
        // Expected layout of data: [0] points already held in the starting level, [1] points held
        // after the gain, [2] starting level, [3] ending level. Level numbers are zero-based here,
        // and the config row for level n is Get(n + 1).
        int startValue = data[0]; //上阶段经验
        int endValue = data[1]; //经验数量
        int startLv = data[2]; //上阶段等级
        int endLv = data[3]; //结束等级

        var passData = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Get(startLv + 1);
        if (passData == null)
        {
            return;
        }


        // Holds one entry per level that the tween passes through, from startLv to endLv
        // inclusive, giving that level's point cap. A missing config row is stored as 0.
        var points = new int[endLv - startLv + 1];

        for (var i = startLv; i <= endLv; i++)
        {
            var ePD = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Get(i + 1);
            if (ePD == null)
            {
                points[i - startLv] = 0;
                continue;
            }

            // Adds the cap of every fully crossed level to endValue, so the tween runs on one
            // cumulative scale. For example, startLv 3, endLv 5, caps [100,120,150], startValue 80
            // and data[1] 30 give endValue 30+100+120 = 250.
            if (i < endLv)
            {
                endValue += ePD.Points;
            }

            points[i - startLv] = ePD.Points;
        }

        // The delay equals flyDuration so the bar starts moving only after the reward effect from
        // PlayTaskRewardAni reaches the bar.
        DOTween.To(() => startValue, ms => { startValue = ms; }, endValue, 1f)
            .SetDelay(flyDuration)
            .SetEase(Ease.OutCubic)
            .OnUpdate(() =>
            {
                // The sound loops. It is started only once per tween and stopped in OnComplete.
                if (source2 == null)
                {
                    source2 = AudioManager.Instance.PlaySound("key_sound", true);
                }

                var prog = Mathf.RoundToInt(startValue);
                var total = 0;
                var acc = 0;
                // Walks the caps, subtracting each cap that has been filled, to turn the
                // cumulative value back into progress within one level. With the caps above, prog
                // 250 becomes 150 and then 30, which is less than 150, so the bar shows 30/150 and
                // acc is 3. prog 80 stops at once with acc 1.
                for (var i = 0; i < points.Length; i++)
                {
                    total = points[i];
                    acc++;
                    if (prog < total)
                    {
                        break;
                    }

                    prog -= total;
                }

                CommonFunction.SetTxt(mono.txtProgress,
                    total == 0 ? string.Empty : $"{prog}/{total}");
                mono.sliderExp.value = total == 0 ? 1f : (float)prog / (float)total;
                // acc counts the caps visited, so this displays the one-based level, matching Lv +
                // 1 in SetSeasonLevel. In the example, 3 + 3 = 6.
                CommonFunction.SetTxt(mono.txtLevel, (startLv + acc).ToString());
            })
            .OnComplete(() =>
            {
                AudioManager.Instance.StopSound(source2);
                source2 = null;
            });
    }

    AudioSource source2;
    float deltaTime;

    /// <summary>
    /// Coroutine version of the same animation. It fills each crossed level to its cap over addTime
    /// seconds, then resets to 0 on the next level. It stops when the next level has no config row,
    /// which shows as a full bar with no text.
    /// </summary>
    private IEnumerator UpdateExpSlider(int[] data)
    {
        int startValue = data[0]; //上阶段经验
        int endValue = data[1]; //经验数量
        int startLv = data[2]; //上阶段等级
        int endLv = data[3]; //结束等级


        var passData = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Get(startLv + 1);
        if (passData == null)
        {
            yield break;
        }

        deltaTime = 0f;

        yield return new WaitForSeconds(flyDuration);
        while (true)
        {
            deltaTime += Time.deltaTime;
            if (endLv > startLv)
            {
                var value = Mathf.RoundToInt(Mathf.Lerp(startValue, passData.Points, deltaTime / addTime));
                CommonFunction.SetTxt(mono.txtProgress, $"{value}/{passData.Points}");
                mono.sliderExp.value = (float)value / (float)passData.Points;
                if (deltaTime >= addTime)
                {
                    deltaTime = 0;
                    startValue = 0;
                    passData = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Get((++startLv) + 1);

                    CommonFunction.SetTxt(mono.txtLevel, (startLv + 1).ToString());
                    if (passData == null)
                    {
                        CommonFunction.SetTxt(mono.txtProgress, string.Empty);
                        mono.sliderExp.value = 1;
                        yield break;
                    }
                }
            }
            else
            {
                var value = Mathf.RoundToInt(Mathf.Lerp(startValue, endValue, deltaTime / addTime));
                CommonFunction.SetTxt(mono.txtLevel, passData.ID.ToString());
                CommonFunction.SetTxt(mono.txtProgress, $"{value}/{passData.Points}");
                mono.sliderExp.value = (float)value / (float)passData.Points;
                // The loop ends only when the rounded value lands exactly on endValue. Lerp clamps
                // t at 1, so this is reached once deltaTime >= addTime.
                if (value == endValue)
                {
                    yield break;
                }
            }

            yield return null;
        }
    }

    AudioSource source;
    private Timer timer;

    private void SeasonCountdown()
    {
        // The timer can outlive the window. When the window is gone, the timer removes itself.
        if (wnd == null)
        {
            Timer.DelTimer(timer);
            timer = null;
            return;
        }

        var seconds = (float)BaseSingleton<NetworkTime>.Ins.GetSeconds(BasePrefData<SeasonPass>.Instance.EndDate);
        // A negative value means EndDate has passed.
        if (seconds < 0)
        {
            CommonFunction.SetTxt(mono.txtCountdown, 2113, "N/A");
        }
        else
        {
            var time = CommonFunction.ParseSecondsToString(Mathf.FloorToInt(seconds));
            CommonFunction.SetTxt(mono.txtCountdown, BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2113, time));
        }
    }

    private void RefreshSPRedDot(string count)
    {
        mono.goRedPoint.SetVisible(!string.IsNullOrEmpty(count));
    }

    private void RefreshTaskRedDot(string count)
    {
        mono.goRedPointTask.SetVisible(!string.IsNullOrEmpty(count));
    }

    private bool hasTaskLoaded;
    private List<SeasonPass.SeasonTask> taskConfigDatas;

    private IEnumerator IE_FillData_Task()
    {
        var lst = BasePrefData<SeasonPass>.Instance.Tasks;
        for (var i = 0; i < lst.Count; i++)
        {
            var item = GetTaskItem(i);

            yield return new WaitForEndOfFrame();

            item.SetData(lst[i]);
            item.imgBg.enabled = true;
        }

        hasTaskLoaded = true;
    }

    private void FillGridData()
    {
        taskConfigDatas = BasePrefData<SeasonPass>.Instance.Tasks;
        var itemTotalCount = taskConfigDatas.Count;
        mono.LoopGridView.InitGridView(itemTotalCount, OnGetItemByRowColumn);
        mono.LoopGridView.RefreshAllShownItem();
    }

    LoopGridViewItem OnGetItemByRowColumn(LoopGridView gridView, int itemIndex, int row, int column)
    {
        LoopGridViewItem item = gridView.NewListViewItem(gridView.ItemPrefabDataList[0].mItemPrefab.name);
        var itemScript = item.GetComponent<WndItemSPTaskMono>();
        var data = taskConfigDatas[itemIndex];
        itemScript.SetData(data);
        itemScript.SetClickEvent(ItemOnClick, itemScript);
        return item;
    }

    private void ItemOnClick(object obj)
    {
    }

    private void FillData_Task()
    {
        FillGridData();

        mono.wndItemSPTaskMono.gameObject.SetActive(true);

        mono.scrollTask.verticalNormalizedPosition = 1.0f;
    }

    private List<WndItemSPTaskMono> taskLst = new List<WndItemSPTaskMono>();
    private List<int> lstTip = new List<int>();

    private WndItemSPTaskMono GetTaskItem(int index)
    {
        if (index >= taskLst.Count)
        {
            WndItemSPTaskMono tMono = GameObject.Instantiate(mono.wndItemSPTaskMono);
            taskLst.Add(tMono);

            tMono.gameObject.SetActive(true);
            tMono.transform.SetParent(mono.scrollTask.content);
            tMono.transform.localScale = Vector3.one;
            tMono.transform.localPosition = Vector3.zero;
            tMono.name = index.ToString();
        }

        return taskLst[index];
    }

    private List<WndItemSPRewardMono> rewardLst = new List<WndItemSPRewardMono>();

    /// <summary>
    /// Index 0 is always the fixed first item, which is kept outside rewardLst. Index n is stored
    /// in rewardLst[n - 1]. Index 1 reuses the template item itself, and higher indices are cloned
    /// from it. A new item is added only when index == rewardLst.Count + 1, so indices must first
    /// be requested in increasing order without gaps, as the fill loops do.
    /// </summary>
    private WndItemSPRewardMono GetRewardItem(int index)
    {
        if (index == 0)
        {
            return mono.wndItemSPRewardMono1;
        }

        if (index > rewardLst.Count)
        {
            if (index == 1)
            {
                rewardLst.Add(mono.wndItemSPRewardMono2);
                mono.SVO_Reward.AddItem(mono.wndItemSPRewardMono2.gameObject, mono.wndItemSPRewardMono2.Root);
            }
            else
            {
                var rMono = GameObject.Instantiate(mono.wndItemSPRewardMono2);
                rewardLst.Add(rMono);
                mono.SVO_Reward.AddItem(rMono.gameObject, rMono.Root);
                rMono.transform.SetParent(mono.scrollReward.content);
                rMono.transform.localScale = Vector3.one;
                rMono.transform.localPosition = Vector3.zero;
            }
        }


        return rewardLst[index - 1];
    }

    private bool hasRewardLoaded;
    private Coroutine rewardFillRoutine;
    private float addTime = 0.5f;
    private float flyDuration = 0.3f;

    /// <summary>
    /// Creates and fills one item per frame, spreading the instantiation cost over several frames.
    /// hasRewardLoaded becomes true only after every item has been filled.
    /// </summary>
    private IEnumerator IE_FillData_Reward()
    {
        var lst = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.refList;
        lstTip.Clear();

        for (var i = 0; i < lst.Count; i++)
        {
            var item = GetRewardItem(i);

            yield return new WaitForEndOfFrame();

            var data = lst[i];
            item.SetData(data);

            if (!string.IsNullOrEmpty(data.Tip))
            {
                lstTip.Add(i);
            }
        }

        hasRewardLoaded = true;
    }

    private void FillData_Reward()
    {
        if (!hasRewardLoaded)
        {
            if (rewardFillRoutine != null)
            {
                mono.StopCoroutine(rewardFillRoutine);
            }

            rewardFillRoutine = mono.StartCoroutine(IE_FillData_Reward());
            return;
        }

        var lst = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.refList;
        lstTip.Clear();

        for (var i = 0; i < lst.Count; i++)
        {
            var data = lst[i];
            GetRewardItem(i).SetData(data);

            if (!string.IsNullOrEmpty(data.Tip))
            {
                lstTip.Add(i);
            }
        }

        mono.scrollReward.verticalNormalizedPosition = 1.0f;
    }

    private void RefreshSeasonInfo()
    {
        if (wnd == null || !isOpen)
        {
            return;
        }

        // Sort order: status 1 first, then any other status of 1 or lower before statuses of 2 and
        // higher, then by Id within the same group.
        BasePrefData<SeasonPass>.Instance.Tasks.Sort((a, b) =>
        {
            //优先显示可领取
            if (a.Status != b.Status)
            {
                if (a.Status == 1)
                {
                    return -1;
                }

                if (b.Status == 1)
                {
                    return 1;
                }

                //-- 优先显示未完成
                if (a.Status <= 1 && b.Status >= 2)
                {
                    return -1;
                }

                if (a.Status >= 2 && b.Status <= 1)
                {
                    return 1;
                }
            }


            return a.Id.CompareTo(b.Id);
        });
        // This has an effect only on the first call, because hasInit stays true afterwards. Later
        // level changes reach the bar through UpdateSeasonLevelSlider.
        SetSeasonLevel();

        mono.wndItemSPTaskMono.SetData(BasePrefData<SeasonPass>.Instance.SpecialTask);
        FillData_Task();
    }

    private void RefreshSeasonReward()
    {
        mono.SVO_Reward.Clear();
        mono.SVO_Reward.Init(MgrMainUI.Ins.transform.parent);
        mono.wndItemSPRewardMono1.Refresh();
        foreach (var item in rewardLst)
        {
            item.Refresh();
            mono.SVO_Reward.AddItem(item.gameObject, item.Root.gameObject);
        }
    }

    private int currentTip;

    private void RefreshRewardTip(int target)
    {
        // 0 is used as "no tip", so this hides the tip.
        if (target == 0)
        {
            mono.goRewardTip.SetVisible(false);
            return;
        }

        mono.goRewardTip.SetVisible(true);

        // The content is rebuilt, and the slide-in replayed, only when the target changes.
        // Repeated scroll events for the same reward just keep the tip visible.
        if (currentTip != target)
        {
            currentTip = target;

            var data = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Get(currentTip);
            var reward = BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(data.Reward);
            if (reward == null)
            {
                return;
            }

            // Icon must contain at least two parts separated by '|'. They are passed to SetSprite
            // as its two arguments.
            var icon = reward.Icon.Split('|');
            mono.ImgRewardTip.SetSprite(icon[0], icon[1]);
            // RewardType 10 shows only the name. Other types put RewardParam in front of the name
            // as an amount.
            if (reward.RewardType == 10)
            {
                CommonFunction.SetTxt(mono.txtRewardTip, 2123, currentTip,
                    BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(reward.Name));
            }
            else
            {
                CommonFunction.SetTxt(mono.txtRewardTip, 2123, currentTip,
                    reward.RewardParam +
                    BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(reward.Name));
            }

            mono.goRewardTip.transform.localPosition = Vector3.up * -40f;
            mono.goRewardTip.transform.DOLocalMove(Vector3.up * 60f, 0.5f);
        }
    }

    /// <summary>
    /// lstTip is filled in ascending index order, so the match is the first tip reward whose bottom
    /// edge lies below the bottom of the scroll view. That reward is the one shown in the floating
    /// tip. A target of 0 means no tip.
    /// </summary>
    private void GridRewardOnValueChanged(Vector2 vector)
    {
        var target = 0;
        foreach (var index in lstTip)
        {
            var item = (RectTransform)GetRewardItem(index).transform;
            var itemPos = GetWorldPointInWidget(mono.scrollReward.transform as RectTransform, item);
            if (itemPos.y - item.rect.height * 0.5f <
                (mono.scrollReward.transform as RectTransform).rect.height * -0.5f)
            {
                target = index;
                break;
            }
        }

        RefreshRewardTip(target);
    }

    private void RewardTipOnClick(object obj)
    {
        var item = GetRewardItem(currentTip);
        MoveToItem(mono.scrollReward, item.transform as RectTransform, 0.5f, false);
    }

    void MoveToItem(ScrollRect scrollRect, RectTransform target, float moveTime, bool toTop)
    {
        var widget = scrollRect.transform as RectTransform;
        var viewport = scrollRect.viewport;
        var content = scrollRect.content;
        Vector3 targetPos = GetWorldPointInWidget(widget, target);
        var pos = GetWorldPointInWidget(widget, viewport) - targetPos;
        pos.z = 0;
        if (toTop)
        {
            pos += Vector3.up * (viewport.rect.height - target.rect.height) * 0.5f;
        }

        // When content and viewport have the same size, 0/0 gives NaN. That axis then keeps its
        // current position.
        Vector2 normalized = new Vector2(pos.x / (content.rect.width - viewport.rect.width),
            pos.y / (content.rect.height - viewport.rect.height));
        if (float.IsNaN(normalized.x))
        {
            normalized.x = scrollRect.normalizedPosition.x;
        }

        if (float.IsNaN(normalized.y))
        {
            normalized.y = scrollRect.normalizedPosition.y;
        }

        // The offset is converted to a normalized delta from the current position and clamped to
        // 0..1, so the scroll never goes past either end.
        normalized = scrollRect.normalizedPosition - normalized;
        normalized.x = Mathf.Clamp01(normalized.x);
        normalized.y = Mathf.Clamp01(normalized.y);

        if (moveTime > 0.0f)
        {
            DOTween.To(() => scrollRect.normalizedPosition,
                    x => scrollRect.normalizedPosition = x,
                    normalized,
                    moveTime);
        }
        else
        {
            scrollRect.normalizedPosition = normalized;
        }
    }

    /// <summary>
    /// Returns the center of transform's rect, whatever its pivot, expressed in widget's local
    /// space. For example, a pivot of (0, 1) on a 200x80 rect shifts the point by (+100, -40).
    /// </summary>
    private Vector3 GetWorldPointInWidget(RectTransform widget, RectTransform transform)
    {
        var pivotOffset = new Vector3((0.5f - transform.pivot.x) * transform.rect.size.x,
            (0.5f - transform.pivot.y) * transform.rect.size.y);
        var localPos = transform.localPosition + pivotOffset;
        Vector3 worldPos = transform.parent.TransformPoint(localPos);
        return widget.InverseTransformPoint(worldPos);
    }

    public void PlayTaskRewardAni(Transform start)
    {
        // Each call uses its own clone, so several rewards can fly at the same time. Each clone is
        // destroyed when its move completes.
        var fx = GameObject.Instantiate(mono.goRewardFx);
        fx.SetActive(true);
        fx.transform.SetParent(mono.goRewardFx.transform.parent);
        fx.transform.localScale = Vector3.one;
        fx.transform.position = start.position;
        fx.transform.DOMove(mono.tranFlyTo.position, flyDuration)
            .OnComplete(() => { GameObject.Destroy(fx); });
    }

    /// <summary>
    /// The effect is left to play and destroyed after 10 seconds. Nothing else keeps a reference to
    /// it.
    /// </summary>
    public void PlayUnlockAni()
    {
        if (!mono.goUnlockFx)
        {
            return;
        }

        var fx = GameObject.Instantiate(mono.goUnlockFx);
        fx.SetActive(true);
        fx.transform.SetParent(mono.transform);
        fx.transform.localScale = Vector3.one;
        fx.transform.localPosition = Vector3.zero;
        GameObject.Destroy(fx, 10);
    }
}
