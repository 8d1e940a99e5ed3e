using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WndItemTimerTaskMono : MonoBehaviour
{
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtDesc;
    public TextMeshProUGUI txtReward;

    public Transform transGrid;
    public WndItemRewardMono rewardMono;

    public GameObject goState;
    public TextMeshProUGUI txtState;
    public Slider slider;
    public TextMeshProUGUI txtCountdown;
    public GameObject btnRecvTask;
    public TextMeshProUGUI txtRecvTask;
    public GameObject btnRecvReward;
    public TextMeshProUGUI txtRecvReward;

    [Space]
    public GameObject goRenderTexture;
    public GameObject goFx;

    public TaskData Data { get; private set; }
    public WndItemTimerTaskState State { get; private set; }
    private List<WndItemRewardMono> lstReward = new List<WndItemRewardMono>();
    private UIModelRenderer modelRenderer;
    private TaskModelCtrl modelCtrl = new TaskModelCtrl();

    int lastTime;               // 剩余时间
    bool isCooling;             // 冷却中
    private string extraReward;
    private float extraRewardPer;


    void Awake()
    {
        CommonFunction.SetButtonClick(btnRecvTask, RecvTaskOnClick);
        CommonFunction.SetButtonClick(btnRecvReward, RecvRewardOnClick);
    }


    public void SetData(TaskData data, long dt)
    {
        Data = data;
        SetRewardData(Data.Rewards);
        Refresh(dt);
    }

    void SetRewardData(string data)
    {
        int[] ids = ValueParseTool.ToInts(data, '|');
        for (int i = 0; i < ids.Length; i++)
        {
            WndItemRewardMono mono = CommonFunction.GetNewItem(ref lstReward, i, transGrid);
            mono.SetData(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(ids[i]), true);
            if (mono.imgQuality)
                mono.imgQuality.SetClickEvent(obj => BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.Show((int)obj), ids[i]);
        }
    }

    public void Refresh(long dt)
    {
        CommonFunction.SetTxt(txtReward, 2119);//奖励
        CommonFunction.SetTxt(txtName, Data.GetName());
        CommonFunction.SetTxt(txtDesc, Data.GetDesc());
        CommonFunction.SetTxt(txtRecvTask, 2134);
        CommonFunction.SetTxt(txtRecvReward, 2135);

        TimeTaskData.Info info = TimeTaskData.Instance.Get(Data.Id);
        if (info != null)
        {
            // Info.Time is an absolute end timestamp. Zero means no countdown is running and maps
            // to -1 (task can be started). Otherwise the remainder is clamped at 0, so an elapsed
            // task reads as ready to collect rather than negative.
            lastTime = info.Time == 0 ? -1 : Mathf.Max(0, (int)(info.Time - dt));
            isCooling = info.Cooling;
            // A cooldown that has already run out while the window was closed is treated as
            // finished, so the task shows the start button instead of an empty collect state.
            if (isCooling && lastTime <= 0)
            {
                isCooling = false;
                lastTime = -1;
            }
            RefreshState();
        }
        else
        {
            lastTime = 0;
            slider.gameObject.SetVisible(false);
            btnRecvTask.SetVisible(false);
            btnRecvReward.SetVisible(false);
            CommonFunction.SetTxt(txtState, string.Empty);
            goState.SetVisible(false);
        }
    }

    void RefreshState()
    {
        // lastTime encodes the state: above 0 means counting down (task or cooldown), 0 means the
        // reward can be collected, and -1 means the task can be started.
        if (lastTime > 0)   // 任务中
        {
            CommonFunction.SetTxt(txtState, isCooling ? 2130 : 2129);//冷却中      资源打捞中
            goState.SetVisible(true);
            btnRecvTask.SetVisible(false);
            btnRecvReward.SetVisible(false);
            slider.SetVisible(true);
            Countdown(false);
            modelCtrl.SetState(isCooling ? 1 : 2);
        }
        else if (lastTime == 0) // 可领取奖励
        {
            CommonFunction.SetTxt(txtState, string.Empty);
            goState.SetVisible(false);
            btnRecvTask.SetVisible(false);
            btnRecvReward.SetVisible(true);
            slider.SetVisible(false);
            WndTimerTask.Instance.UpdateTaskState(true, Data.Id);
            modelCtrl.SetState(1);
        }
        else                // 领取任务
        {
            CommonFunction.SetTxt(txtState, string.Empty);
            goState.SetVisible(false);
            btnRecvTask.SetVisible(true);
            btnRecvReward.SetVisible(false);
            slider.SetVisible(false);
            modelCtrl.SetState(1);
        }
    }

    /// <summary> 倒计时显示 </summary>
    public void Countdown(bool count = true)
    {
        if (lastTime > 0)
        {
            int hour = lastTime / 3600;
            int minute = lastTime % 3600 / 60;
            int second = lastTime % 60;
            CommonFunction.SetTxt(txtCountdown, 
                (hour > 0 ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2131, hour) : string.Empty) +//时
                (minute > 0 || hour > 0 ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2132, minute) : string.Empty) +//分
                BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2133, second));//秒
            if (isCooling)
                slider.value = (WndTimerTask.CoolingTimeSec - lastTime) / (float)WndTimerTask.CoolingTimeSec;
            else
            {
                int num = Data.Num - lastTime;
                slider.value = num / (float)Data.Num;
                bool hasReward = false; // 是否多于初始1
                // Partial early payout only applies to tasks at least as long as the cooldown
                // (14400 s). Shorter tasks keep the plain "xN" reward text.
                if (Data.Num >= WndTimerTask.CoolingTimeSec)
                {
                    // The per-reward counts are refreshed only every 5 elapsed seconds on timer
                    // ticks. A call with count == false, made from RefreshState, always refreshes
                    // so the text is correct right away.
                    if(num % 5 == 0 || !count)
                    {
                       
                        float per = num / (float)Data.Num;
                        for (int i = 0; i < lstReward.Count; i++)
                        {
                            WndItemRewardMono monoItem = lstReward[i];
                            if (monoItem.Num > 1)
                            {
                                // Example: a reward of 10 with 14400 of 28800 seconds elapsed
                                // gives per 0.5, so the text shows 5/10. Rewards of 1 or less are
                                // skipped because they would floor to 0 until the very end.
                                int number = Mathf.FloorToInt(monoItem.Num * per);
                                hasReward = hasReward || number > 0;
                                CommonFunction.SetTxt(monoItem.txtNum, number + "/" + monoItem.Num);
                            }
                        }
                    }
                }
                
                // hasReward stays false on ticks that skip the 5-second refresh, so the collect
                // button is only shown here, never hidden. Once shown, it stays up until
                // RefreshState runs.
                if (hasReward)
                {
                    CommonFunction.SetTxt(txtState, string.Empty);
                    goState.SetVisible(false);
                    btnRecvTask.SetVisible(false);
                    btnRecvReward.SetVisible(true);
                }

            }
            // Each timer tick counts the remaining time down by one second.
            if (count)
                lastTime--;
        }
        else if (lastTime == 0)
        {
            // A cooldown reaching 0 goes straight to the startable state (-1) instead of the
            // collect state. RefreshState then shows the start button.
            if (isCooling)
            {
                isCooling = false;
                lastTime = -1;
            }

            RefreshState();
            // Restores the "xN" text that the partial "n/N" display replaced.
            if (Data.Num >= WndTimerTask.CoolingTimeSec)
            {
                ResetRewardNum();
            }
        }
    }

    /// <summary> 通过时间戳更新倒计时 </summary>
    public void UpdateCountdownTime(long dt)
    {
        TimeTaskData.Info info = TimeTaskData.Instance.Get(Data.Id);
        if (info != null)
            lastTime = info.Time == 0 ? -1 : Mathf.Max(0, (int)(info.Time - dt));
    }

    /// <summary> 领取任务按钮点击事件 </summary>
    void RecvTaskOnClick(object go)
    {
        WndNewMain.Instance.SetUIFXPos(btnRecvTask.transform.position, false);
        SingletonManager.Ins.OnGetNetWebTimeStamp(dt =>
        {
            TimeTaskData.Info info = TimeTaskData.Instance.Get(Data.Id);
            // The end time is stored from the network timestamp, so the countdown survives closing
            // the window. Refresh recomputes lastTime from it.
            info.Time = dt + Data.Num;
            info.Cooling = false;

            lastTime = Data.Num;

            TimeTaskData.Instance.Save(false);

            RefreshState();
            if (State)
                State.Refresh(dt);
        }, false);
    }
    void ResetRewardNum()
    {
        for (int i = 0; i < lstReward.Count; i++)
        {
            WndItemRewardMono monoItem = lstReward[i];
            if (monoItem.Num > 1)
            {
                CommonFunction.SetTxt(monoItem.txtNum, "x" + monoItem.Num);
            }
        }
    }
    /// <summary> 领取奖励按钮点击事件 </summary>
    void RecvRewardOnClick(object go)
    {
        float i = 1;
        if (Data.Num >= WndTimerTask.CoolingTimeSec)
        {
            if (lastTime > 0)
            {
                // Collecting early on a long task pays the elapsed fraction. Example: 7200 of
                // 28800 seconds elapsed gives i = 0.25. Finished or short tasks pay 1.
                i = (Data.Num - lastTime) / (float)Data.Num;
            }
        }
        BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.ShowTimerTaskReward(Data.Rewards, i, RecvRewardOnClick);

    }

    void RecvRewardOnClick(float multiple)
    {

        WndNewMain.Instance.SetUIFXPos(btnRecvReward.transform.position, false);
        // A random bonus can only come with a full (multiple 1) collection, at a 50% chance. Its
        // rate is 0.3 to 1.0 in steps of 0.1, because Range(3, 11) is taken as exclusive of 11.
        if (multiple == 1)
        {
            if (RandomTool.Range(0, 100) < 50)
            {
                // The bonus rewards are captured now, because Data may be replaced by the next
                // task further down, before the dispatched popup runs.
                extraReward = Data.Rewards;
                extraRewardPer = RandomTool.Range(3, 11) * 0.1f;
                SingletonManager.Ins.Dispatch(delegate ()
                {
                    BaseWndSingleton<WndRewardInfo, WndRewardInfoMono>.Instance.ShowExtraReward(extraReward, extraRewardPer,
                        delegate (float v)
                        {
                            int[] rewards = ValueParseTool.ToInts(extraReward, '|');
                            for (int j = 0; j < rewards.Length; j++)
                            {
                                CommonFunction.AddNewReward(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(rewards[j]), extraRewardPer, null, "限时任务");
                            }
                        });
                });
            }
        }

        SingletonManager.Ins.OnGetNetWebTimeStamp(dt =>
        {

            float i = 1;
            int[] rewards = ValueParseTool.ToInts(Data.Rewards, '|');
            if (Data.Num >= WndTimerTask.CoolingTimeSec)
            {
                if (lastTime > 0)
                {
                    // The fraction is recomputed here from lastTime at the moment the timestamp
                    // callback runs, not from the value shown in the dialog.
                    i = (Data.Num - lastTime) / (float)Data.Num;
                }
            }

            for (int j = 0; j < rewards.Length; j++)
            {
                CommonFunction.AddNewReward(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(rewards[j]), i * multiple, null, "限时任务");
            }

            TimeTaskData.Info info = TimeTaskData.Instance.Get(Data.Id);
            // One use is consumed. CheckCooling decides whether a cooldown starts. Time is cleared
            // first, so a task with no cooldown ends at -1 (startable).
            info.Number--;
            info.Cooling = info.CheckCooling();
            info.Time = 0;

            isCooling = info.Cooling;
            WndTimerTask.Instance.UpdateTaskState(false, Data.Id);


            lastTime = -1;
            if (Data.Num >= WndTimerTask.CoolingTimeSec)
            {
                ResetRewardNum();
            }
            // With a cooldown, the stored end time becomes now + 14400 and the countdown shows the
            // cooldown instead.
            if (info.Cooling)
            {
                info.Time = dt + WndTimerTask.CoolingTimeSec;
                lastTime = WndTimerTask.CoolingTimeSec;

                // 弹出
                if (info.Limit && info.Number <= 0)
                {
                    TaskData data = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.Get(info.Id + 1);
                    if (data != null)
                    {
                        Data = data;
                        info.ParseData(data);
                        CommonFunction.SetTxt(txtName, Data.GetName());
                        CommonFunction.SetTxt(txtDesc, Data.GetDesc());
                        SetRewardData(Data.Rewards);
                    }
                }
            }

            // The save happens only after every change to info, so the cooldown and any task swap
            // are stored together.
            TimeTaskData.Instance.Save(false);


            RefreshState();
            if (State)
                State.Refresh(dt);
        }, false);
    }

    public void SetModel(int pos)
    {
        modelRenderer = UIModelRenderer.Create(goRenderTexture, 600, 400);
        modelCtrl.SetPos(pos);
    }
}

public class TaskModelCtrl
{
    public GameObject Model;
    public Animator Animator;
    public int State { get; private set; }
    public Config Data { get; private set; }

    public struct Config
    {
        public string Name;
        public float Height;
        public float Scale;
        public float OffsetY;
    }

    public static Config[] Datas = new Config[]
    {
        new Config() { Name = "Model/Zombie3", Height = 3.3f, Scale = 1f, OffsetY = -0.4f },
        new Config() { Name = "Model/Zombie4", Height = 3.3f, Scale = 1f, OffsetY = -0.4f },
        new Config() { Name = "Model/Zombie_BangQiu", Height = 5.0f, Scale = 1f, OffsetY = -0.2f },
        new Config() { Name = "Model/Zombie_Boomer", Height = 4f, Scale = 1f, OffsetY = -0.2f },
        new Config() { Name = "Model/Zombie_Michael_1", Height = 7f, Scale = 1f, OffsetY = -0.2f },
    };

    public void SetPos(int pos)
    {
        // Positions past the end of the table reuse the last model config. Negative positions are
        // not clamped.
        if (pos >= Datas.Length)
        {
            pos = Datas.Length - 1;
        }
        Data = Datas[pos];
    }

    public void PlayRun()
    {
        Animator.Play("RugbyPlayer_Run");
    }
    public void PlayDance()
    {
        // RandomTool.Range(1, 4) is taken to exclude 4, which picks Dance1 to Dance3.
        Animator.Play("Dance" + RandomTool.Range(1, 4));
    }
    public void Stop()
    {
        Animator.Play("Zombie Idle");
    }
    public void PlayEnter()
    {
        Animator.Play("Zombie_jumpDown2");
    }

    public void SetState(int state)
    {
        // Repeated calls with the same state are ignored, so the random dance is not restarted
        // every tick. Nothing plays until an Animator is assigned.
        if (State == state || Animator == null) return;
        State = state;
        if (state == 1)
        {
            Stop();
        }
        else if (state == 2)
        {
            PlayDance();
        }
    }
}

public class WndItemTimerTaskState : MonoBehaviour
{
    public GameObject goState;
    public TextMeshProUGUI txtState;
    public Slider slider;
    public GameObject goRecvTip;

    [Space]
    public GameObject btnRecvTask;
    public TextMeshProUGUI txtRecvTask;
    public GameObject btnRecvReward;
    public TextMeshProUGUI txtRecvReward;

    public TaskData Data { get; private set; }
    /// <summary>
    /// Cooling takes priority over the remaining time, so 0 means cooling, 1 running, 2 collectable
    /// and 3 startable.
    /// </summary>
    public int State
    {
        get
        {
            if (isCooling) return 0;
            if (lastTime > 0) return 1;
            if (lastTime == 0) return 2;
            return 3;
        }
    }

    int lastTime;               // 剩余时间
    bool isCooling;             // 冷却中

    void Awake()
    {
        CommonFunction.SetButtonClick(gameObject, ItemOnClick);
        CommonFunction.SetButtonClick(btnRecvTask, RecvTaskOnClick);
        CommonFunction.SetButtonClick(btnRecvReward, RecvRewardOnClick);
    }

    public void SetData(TaskData data, long dt)
    {
        Data = data;
        Refresh(dt);
        RefreshLocalText();
    }

    public void RefreshLocalText()
    {
        CommonFunction.SetTxt(txtRecvTask, 2134);
        CommonFunction.SetTxt(txtRecvReward, 2135);
    }

    public void Refresh(long dt)
    {
        TimeTaskData.Info info = TimeTaskData.Instance.Get(Data.Id);
        if (info != null)
        {
            lastTime = info.Time == 0 ? -1 : Mathf.Max(0, (int)(info.Time - dt));
            isCooling = info.Cooling;
            if (isCooling && lastTime <= 0)
            {
                isCooling = false;
                lastTime = -1;
            }
            RefreshState();
        }
        else
        {
            lastTime = 0;
            slider.SetVisible(false);
            CommonFunction.SetTxt(txtState, string.Empty);
        }
    }

    void RefreshState()
    {
        if (lastTime > 0)
        {
            slider.SetVisible(true);
            btnRecvTask.SetVisible(false);
            btnRecvReward.SetVisible(false);
            Countdown(false);
        }
        else if (lastTime == 0)
        {
            slider.SetVisible(true);
            btnRecvTask.SetVisible(false);
            btnRecvReward.SetVisible(true);
            slider.value = 1;
            CommonFunction.SetTxt(txtState, 2121);//可领取
            WndTimerTask.Instance.UpdateTaskState(true, Data.Id);
        }
        else
        {
            CommonFunction.SetTxt(txtState, string.Empty);
            slider.SetVisible(false);
            btnRecvTask.SetVisible(true);
            btnRecvReward.SetVisible(false);
        }
    }

    /// <summary> 倒计时显示 </summary>
    public void Countdown(bool count = true)
    {
        if (lastTime > 0)
        {
            int hour = lastTime / 3600;
            int minute = lastTime % 3600 / 60;
            int second = lastTime % 60;
            if (isCooling)
            {
                slider.value = (WndTimerTask.CoolingTimeSec - lastTime) / (float)WndTimerTask.CoolingTimeSec;
                CommonFunction.SetTxt(txtState, 2130);
            }
            else
            {
                slider.value = (Data.Num - lastTime) / (float)Data.Num;
                CommonFunction.SetTxt(txtState, 
                    (hour > 0 ? hour.ToString("D2") + ":" : string.Empty) +
                    minute.ToString("D2") + ":" + second.ToString("D2"));
            }

            // This item counts its own lastTime down once per tick. The timer path only calls
            // Countdown with count == true.
            if (count)
                lastTime--;
        }
        else if (lastTime == 0)
        {
            if (isCooling)
            {
                isCooling = false;
                lastTime = -1;
            }
            RefreshState();
        }
    }

    void ItemOnClick(object obj)
    {
    }

    void RecvTaskOnClick(object go)
    {
        SingletonManager.Ins.OnGetNetWebTimeStamp(dt =>
        {
            TimeTaskData.Info info = TimeTaskData.Instance.Get(Data.Id);
            info.Time = dt + Data.Num;
            info.Cooling = false;

            lastTime = Data.Num;

            TimeTaskData.Instance.Save(false);

            RefreshState();
            Refresh(dt);
        }, false);
    }

    void RecvRewardOnClick(object go)
    {
        SingletonManager.Ins.OnGetNetWebTimeStamp(dt =>
        {

            int[] rewards = ValueParseTool.ToInts(Data.Rewards, '|');
            for (int i = 0; i < rewards.Length; i++)
            {
                // This path always pays the full reward, with no early fraction and no random
                // bonus.
                CommonFunction.AddNewReward(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(rewards[i]), 1, null, "限时任务");
            }

            TimeTaskData.Info info = TimeTaskData.Instance.Get(Data.Id);
            info.Number--;
            info.Cooling = info.CheckCooling();
            info.Time = 0;

            isCooling = info.Cooling;
            lastTime = -1;
            WndTimerTask.Instance.UpdateTaskState(false, Data.Id);

            if (info.Cooling)
            {
                info.Time = dt + WndTimerTask.CoolingTimeSec;
                lastTime = WndTimerTask.CoolingTimeSec;

                // 弹出
                if (info.Limit && info.Number <= 0)
                {
                    TaskData data = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.Get(info.Id + 1);
                    if (data != null)
                    {
                        Data = data;
                        info.ParseData(data);
                    }
                }
            }
            TimeTaskData.Instance.Save(false);

            RefreshState();
            Refresh(dt);
        }, false);
    }
}

public class WndTimerTask : BaseWndSingleton<WndTimerTask, WndTimerTaskMono>
{
    /// <summary>
    /// 4 hours, used both as the cooldown length and as the threshold above which a task pays out
    /// partially.
    /// </summary>
    public const int CoolingTimeSec = 14400;        // 4小时

    private List<WndItemTimerTaskMono> lstTask = new List<WndItemTimerTaskMono>();
    private Timer timer;
    private List<int> complete;

    public override void OnOpen()
    {
        base.OnOpen();
        FillData();
        // A repeating 1-second timer drives Countdown on every item. It removes itself once the
        // window is gone.
        timer = Timer.AddTimer(1, "TaskCountdown", true).OnCompleted(TaskCountdown);
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
    }


    void RefreshLocalText()
    {
        SingletonManager.Ins.OnGetNetWebTimeStamp(_dt =>
        {
            foreach (var mono in lstTask)
            {
                mono.UpdateCountdownTime(_dt);
                mono.Refresh(_dt);
            }
        }, false);
    }
    void FillData()
    {
        SingletonManager.Ins.OnGetNetWebTimeStamp(_dt =>
        {
            List<TimeTaskData.Info> data = TimeTaskData.Instance.Data;
            // On first use, group 3 tasks are seeded into the save. A task is kept only if its Id
            // is at least 10 above the last kept one, so each chain of consecutive Ids contributes
            // its first task only.
            if (data.Count == 0)
            {
                int last = 0;
                List<TaskData> sdatas = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.GetTasksByGroup(3);
                for (int i = 0; i < sdatas.Count; i++)
                {
                    if (last <= 0 || sdatas[i].Id - last >= 10)
                    {
                        last = sdatas[i].Id;
                        data.Add(new TimeTaskData.Info(sdatas[i]));
                    }
                }
            }

            lstTask.Clear();
            for (int i = 0; i < data.Count; i++)
            {
                var tmp = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.Get(data[i].Id);
                WndItemTimerTaskMono item = CommonFunction.GetNewItem(ref lstTask, i, mono.tranGrid);
                item.SetData(tmp, _dt);
            }
        }, true);
    }

    void TaskCountdown()
    {
        // The timer outlives the window, so it stops itself here instead of touching destroyed
        // items.
        if (wnd == null)
        {
            Timer.DelTimer(timer);
            return;
        }
        foreach (var mono in lstTask)
            mono.Countdown();
    }

    public void UpdateTaskState(bool add, int id)
    {
        if (add)
        {
            // complete holds the Ids of tasks that can be collected, without duplicates. Its count
            // feeds the red dot badge, and an empty string hides it.
            if (complete.Contains(id)) return;
            complete.Add(id);
            lstTask.FindIndex((t) => t.Data.Id == id);
        }
        else
        {
            if (!complete.Contains(id)) return;
            complete.Remove(id);
            lstTask.FindIndex((t) => t.Data.Id == id);
        }

        Messenger<string>.Broadcast("RefreshRedDot_TRIAL", complete.Count > 0 ? complete.Count.ToString() : string.Empty);
    }

    public override void OnInit(WndTimerTaskMono _T2)
    {
        base.OnInit(_T2);
        // complete is created in OnInit, so UpdateTaskState must not be called before the window
        // is initialised.
        complete = new List<int>();
    }
}

public class WndTimerTaskMono : BaseMono
{
    public GameObject Root;
    [Space]
    public Transform tranGrid;
    public WndItemTimerTaskMono wndItemTimerTask;

    public override void OpenAsMdiWnd()
    {
        base.OpenAsMdiWnd();
        WndTimerTask.Instance.OnOpen();
        ScrollRepeater.RegistOnDrag(this, false);
    }
}
