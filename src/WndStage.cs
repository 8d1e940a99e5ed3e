using System;
using System.Linq;
using DG.Tweening;
using TMPro;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stage map window: lays out one StageFloor per day, scrolls to the current day after a short
/// delay, and moves CurPosFlag along the line between the last finished stage and the next one.
/// </summary>
public class WndStage : BaseWndSingleton<WndStage, WndStageMono>
{
    bool flag = true;
    public bool enableClickBtn = false;
    bool addListener = false;
    float timing;
    GameobjectPool poolClass;
    public StageBtn StageBtnPref;
    List<GameObject> pickFxs = new List<GameObject>();
    bool watch;
    System.Action callback;
    System.Action moveCallback;
    protected bool moveFlaging;
    protected float moveFlagingTiming;
    protected System.Action moveFlagCallback;
    protected StageBtn moveFlagBtn;
    protected StageBtn moveFlagPreBtn;

    public override void OnInit(WndStageMono _T2)
    {
        base.OnInit(_T2);
        mono.GetComponent<Canvas>().worldCamera = GameObject.FindGameObjectWithTag("UI").GetComponent<Camera>();
        InitPickFx();
        // The first floor instance doubles as the pool template, so the pool is built before any
        // floor is laid out.
        poolClass = new GameobjectPool(CreateStageFloor().gameObject);
        CreateStageBtn();
        ScrollToBottom();
    }

    public override void OnOpen()
    {
        base.OnOpen();
        this.timing = 0;
        this.flag = true;
        if (mono.initedStageFloor)
        {
            UpdateUI();
        }
        else
        {
            // Floors are built only on the first open; later opens just refresh the existing
            // buttons via UpdateUI.
            InitStageFloors(BasePrefData<FightData>.Instance.Level);
            mono.initedStageFloor = true;
        }

        // The flag starts on the button of the last finished stage, or on stage id 0 when nothing
        // is finished yet.
        StageBtn highestStageBtn = null;
        if (BasePrefData<FightData>.Instance.FinishedStageIds.Count > 0)
        {
            for (int i = 0; i < mono.items.Count; i++)
            {
                highestStageBtn = mono.items[i].Items.Find(o => o.StageConfigData.Id == BasePrefData<FightData>.Instance.FinishedStageIds[BasePrefData<FightData>.Instance.FinishedStageIds.Count - 1]);
                if (highestStageBtn != null)
                {
                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < mono.items.Count; i++)
            {
                highestStageBtn = mono.items[i].Items.Find(o => o.StageConfigData.Id == 0);
                if (highestStageBtn != null)
                {
                    break;
                }
            }
        }

        // No previous button and no fade, so the flag snaps straight onto the button.
        StartMoveFlag(null, null, highestStageBtn, false);
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener("ON_START_GUIDE", OnStartGuide);
        Messenger.AddListener("ON_END_GUIDE", OnEndGuide);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger.RemoveListener("ON_START_GUIDE", OnStartGuide);
        Messenger.RemoveListener("ON_END_GUIDE", OnEndGuide);
    }

    private void OnStartGuide()
    {
        if (mono.ScrollView != null)
        {
            // The scroll view is disabled for the length of a guide so the guided target stays
            // where it is.
            mono.ScrollView.enabled = false;
        }
    }

    private void OnEndGuide()
    {
        if (mono.ScrollView != null)
        {
            mono.ScrollView.enabled = true;
        }
    }

    public void SetData(bool watch, System.Action callback)
    {
        this.watch = watch;
        this.callback = callback;
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// watch=true jumps to the top, then tweens over 3 s to floor 0 and runs the callback when it
    /// lands; otherwise it centres the current day's floor and runs the callback at once. Stage
    /// buttons become clickable only after this.
    /// </summary>
    public void EffectTrigger(bool watch, System.Action callback)
    {
        if (watch)
        {
            GameControl.Instance.WatchingStage = true;
            ScrollToBottom();
            CommonFunction.CenterOnItem(mono.items[0].transform as RectTransform, mono.ScrollView, mono.ViewPort, mono.Content, 3f, () =>
            {
                if (callback != null)
                {
                    callback();
                }

                GameControl.Instance.WatchingStage = false;
                enableClickBtn = true;
            }, DG.Tweening.Ease.InOutCubic, 0.3f);
        }
        else
        {
            // Floor index Day (one ahead) is tried first, then Day-1. With Day=3 and 3 floors,
            // index 3 is out of range, so index 2 is used.
            if (mono.items.Count >= BasePrefData<FightData>.Instance.Day)
            {
                for (int i = 1; i >= 0; i--)
                {
                    int floorId = BasePrefData<FightData>.Instance.Day - 1 + i;
                    if (floorId <= mono.items.Count - 1)
                    {
                        ScrollToItem(mono.items[floorId]);
                        break;
                    }
                }
            }

            if (callback != null)
            {
                callback();
            }

            enableClickBtn = true;
        }
    }

    /// <summary>
    /// Driven every frame from WndStageMono.Update. EffectTrigger fires once, 0.3 s after each
    /// open.
    /// </summary>
    public void Update()
    {
        timing += Time.deltaTime;
        if (flag && timing > 0.3f)
        {
            flag = false;
            EffectTrigger(watch, callback);
        }

        MoveFlagLogic();
    }

    void ScrollToBottom()
    {
        // Forcing the canvas update first lets the content size settle before the scroll position
        // is set.
        Canvas.ForceUpdateCanvases();
        mono.ScrollView.verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Floors already on the map go back to the pool first. Stages are grouped by Day, and each
    /// floor is placed at (Day-1)*378 on y, so day 1 sits at 0 and day 3 at 756.
    /// </summary>
    public void InitStageFloors(int chapterId)
    {
        for (int i = 0; i < mono.items.Count; i++)
        {
            if (mono.items[i] != null)
            {
                poolClass.AddPool(mono.items[i].gameObject);
                mono.items[i].transform.SetParent(mono.Content.transform);
            }
        }

        mono.items.Clear();
        List<StageConfigData> stages = BaseRefDataSingleton<RefStageConfigList, StageConfigData>.Instance.FindStageConfigDatas(chapterId);
        Dictionary<int, List<StageConfigData>> floors = new Dictionary<int, List<StageConfigData>>();
        for (int i = 0; i < stages.Count; i++)
        {
            if (!floors.ContainsKey(stages[i].Day))
            {
                floors.Add(stages[i].Day, new List<StageConfigData>());
            }

            floors[stages[i].Day].Add(stages[i]);
        }

        // The dictionary keeps no ordering promise, so mono.items is not guaranteed to be sorted
        // by day; code that needs a day looks it up by Day instead.
        foreach (var v in floors)
        {
            StageFloor floor = poolClass.GetObject().GetComponent<StageFloor>();
            floor.SetData(v.Value, this);
            floor.transform.SetParent(mono.ContentRoot);
            floor.transform.localPosition = new Vector3(0, (v.Key - 1) * 378, 0);
            floor.transform.localScale = Vector3.one;
            mono.items.Add(floor);
        }
    }

    public void UpdateUI()
    {
        for (int i = 0; i < mono.items.Count; i++)
        {
            mono.items[i].UpdateUI();
        }
    }

    public StageFloor CreateStageFloor()
    {
        GameObject prefab = Loader.GetUIFx<GameObject>("StageFloor");
        GameObject floorObj = GameObject.Instantiate(prefab);
        return floorObj.GetComponent<StageFloor>();
    }

    public void CreateStageBtn()
    {
        GameObject prefab = Loader.GetUIFx<GameObject>("StageBtn");
        prefab = GameObject.Instantiate(prefab);
        StageBtnPref = prefab.GetComponent<StageBtn>();
        StageBtnPref.gameObject.SetActive(false);
    }

    public StageBtn FindStageBtn(int id)
    {
        for (int i = 0; i < mono.items.Count; i++)
        {
            StageBtn btn = mono.items[i].FindItemById(id);
            // The id is checked again here, so a button is returned only when its config id
            // matches exactly.
            if (btn != null && btn.StageConfigData.Id == id)
            {
                return btn;
            }
        }

        return null;
    }

    /// <summary>
    /// Moves the flag from the last finished stage (id 0 when there is none) to btn. The callback
    /// runs once the move ends.
    /// </summary>
    public void UpdateCurPosFlagDisplay(bool fade, System.Action callback, StageBtn btn)
    {
        int preId = 0;
        if (BasePrefData<FightData>.Instance.FinishedStageIds.Count > 0)
        {
            preId = BasePrefData<FightData>.Instance.FinishedStageIds[BasePrefData<FightData>.Instance.FinishedStageIds.Count - 1];
        }

        StageBtn preBtn = null;
        for (int i = 0; i < mono.items.Count; i++)
        {
            preBtn = mono.items[i].Items.Find(O => O.StageConfigData.Id == preId);
            if (preBtn != null)
            {
                break;
            }
        }

        moveCallback = callback;

        if (btn == null)
        {
            Debug.LogError("Error result == null");
        }

        StartMoveFlag(this.moveCallback, preBtn, btn, fade);
    }

    public void ScrollToItem(StageFloor item)
    {
        for (int i = 0; i < mono.items.Count; i++)
        {
            if (mono.items[i] == item)
            {
                CommonFunction.CenterOnItem(item.transform as RectTransform, mono.ScrollView, mono.ViewPort, mono.Content, 0.75f, null, DG.Tweening.Ease.OutCubic, 0f);
            }
        }
    }

    public void InitPickFx()
    {
        pickFxs.Clear();
        for (int i = 0; i < 5; i++)
        {
            GameObject fx = CreatePickFx();
            fx.transform.SetParent(this.mono.transform);
            fx.transform.localPosition = Vector3.zero;
            fx.transform.localScale = Vector3.one;
            fx.gameObject.SetActive(false);
            pickFxs.Add(fx);
        }
    }

    public GameObject CreatePickFx()
    {
        GameObject btn = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI_StageFightFx"));
        btn.SetActive(false);
        return btn;
    }

    /// <summary>
    /// Returns null once all five pooled effects are active; callers must handle that.
    /// </summary>
    public GameObject GetPickFx(Transform parent)
    {
        for (int i = 0; i < pickFxs.Count; i++)
        {
            if (!pickFxs[i].activeSelf)
            {
                pickFxs[i].transform.SetParent(parent);
                pickFxs[i].gameObject.SetActive(true);
                return pickFxs[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the stages of the previous day that list this stage in their NextIdList, without
    /// duplicates. Day 0 or below gives an empty list.
    /// </summary>
    public List<StageBtn> GetPreStageBtns(StageBtn stageBtn)
    {
        List<StageBtn> list = new List<StageBtn>();
        if (stageBtn.StageConfigData.Day <= 0)
        {
            return list;
        }

        int preDay = stageBtn.StageConfigData.Day - 1;
        for (int i = 0; i < mono.items.Count; i++)
        {
            List<StageBtn> tmp = mono.items[i].Items.FindAll(
                o => o.StageConfigData.NextIdList.Contains(stageBtn.StageConfigData.Id) && o.StageConfigData.Day == preDay
            );

            for (int j = 0; j < tmp.Count; j++)
            {
                if (!list.Contains(tmp[j]))
                {
                    list.Add(tmp[j]);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// With fade, the flag moves along the bezier over about 1 s in MoveFlagLogic; without it, it
    /// snaps to zero and EndMoveFlag runs at once. The line from preBtn is tinted gold, or, with no
    /// preBtn, every line on the next day's floor is reset to brown.
    /// </summary>
    public void StartMoveFlag(System.Action callback, StageBtn preBtn, StageBtn btn, bool fade)
    {
        if (btn == null)
        {
            Debug.LogError("ERROR StartMoveFlag btn == null");
            return;
        }

        // The flag is parented to the target button, so both the bezier points and the zero snap
        // are in that button's local space.
        mono.CurPosFlag.transform.SetParent(btn.transform);
        moveFlagCallback = callback;
        moveFlagPreBtn = preBtn;
        moveFlagBtn = btn;
        if (fade)
        {
            moveFlaging = true;
            this.moveFlagingTiming = 0;
        }
        else
        {
            mono.CurPosFlag.transform.localPosition = Vector3.zero;
            EndMoveFlag();
        }

        if (preBtn != null)
        {
            LineMono line = btn.FindLine(preBtn.StageConfigData.Id);
            if (line != null)
            {
                line.ChangeColor(new Color(241f / 255f, 195 / 255f, 40 / 255f, 1f), fade ? 0.8f : 0);
            }
        }
        else if (btn != null)
        {
            StageFloor floor = this.FindNextFloor(btn.StageConfigData.Day);
            if (floor != null)
            {
                for (int i = 0; i < floor.Items.Count; i++)
                {
                    foreach (var v in floor.Items[i].lines)
                    {
                        v.Value.ChangeColor(new Color(105 / 255f, 74 / 255f, 62 / 255f, 1f), fade ? 0.8f : 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// moveFlaging is cleared first, then the callback runs when one is set.
    /// </summary>
    public void EndMoveFlag()
    {
        moveFlaging = false;
        if (moveFlagCallback != null)
        {
            moveFlagCallback();
        }
    }

    public void MoveFlagLogic()
    {
        if (!moveFlaging)
        {
            return;
        }

        moveFlagingTiming += Time.deltaTime;
        if (moveFlagingTiming > 1)
        {
            moveFlagingTiming = 1;
        }

        // With no previous button, or no line to it, the move ends at once.
        if (moveFlagPreBtn == null || !moveFlagBtn.lines.ContainsKey(moveFlagPreBtn.StageConfigData.Id))
        {
            this.EndMoveFlag();
            return;
        }

        LineMono line = moveFlagBtn.lines[moveFlagPreBtn.StageConfigData.Id];
        mono.CurPosFlag.transform.localPosition = BezierUtils.CalculateCubicBezierPoint(moveFlagingTiming, line.startPoint, line.controlPoint, line.endPoint);
        // The timer is clamped to exactly 1 above, so this equality test is reached.
        if (moveFlagingTiming == 1)
        {
            this.EndMoveFlag();
        }
    }

    /// <summary>
    /// Looks floors up by Day rather than list index, because list order is not guaranteed.
    /// </summary>
    public StageFloor FindNextFloor(int floorId)
    {
        return this.mono.items.Find(i => i.Day == floorId + 1);
    }

    public StageFloor FindPreFloor(int floorId)
    {
        return this.mono.items.Find(i => i.Day == floorId - 1);
    }
}
