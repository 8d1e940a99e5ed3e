using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 赛季通行证
/// </summary>
public class SeasonPass : BasePrefData<SeasonPass>
{
    public int Lv;                                  //当前等级
    public int Point;                               //现有进度
    public int SpecialIndex;                        //特别任务

    public SeasonTask SpecialTask;

    public List<int> FreeRcv = new List<int>();
    public List<int> RewardRcv = new List<int>();
    public List<SeasonTask> Tasks = new List<SeasonTask>();

    public long LastOpenChest;                      //连签起始点
    public long EndDate;                            //结束日期
    public bool UnLock;                             //是否解锁高级通行证
    public bool isOpen { get; private set; }        //是否开启功能
    private bool isComplete;                        //是否有任务完成

    #region 周期设置
    /// <summary>
    /// The epoch converted to local time; timestamps are later added to it as seconds.
    /// </summary>
    protected static DateTime TimestampBgein = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));//Unix时间戳起始

    protected static int StartDate = 1577808000;    //赛季1第一天
    protected static int DurationDays = 14;         //赛季持续天数
    #endregion

    #region
    public int UnlockLevel { get { return GlobalSetting.Instance.GetFuncLimit("SeasonPass"); } }
    #endregion

    protected override void OnLoad()
    {
        base.OnLoad();
        // Every load adds the Record listener again, so repeated loads would record each task
        // event more than once.
        Messenger<TaskType, string, long>.AddListener("TaskRecord", Record);
    }

    public void CheckOpen()
    {
        if(UnlockLevel > BasePrefData<PlayerData>.Instance.Level)
        {
            BasePrefData<SeasonPass>.Instance.isOpen = false;
            Messenger<string>.Broadcast("RefreshRedDot_SEASONPASS", string.Empty);
            //主界面任务按钮红点显示：隐藏、系统解锁后进入倒计时
            Messenger<string>.Broadcast("RefreshRedDot_TASK", string.Empty);
            return;
        }

        BasePrefData<SeasonPass>.Instance.isOpen = true;

        CheckSeasonRewardState();
    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void Init()
    {
        // An empty task list marks a fresh or reset pass; otherwise table rows are re-linked to
        // saved progress, since Data is not stored.
        if (Tasks.Count == 0)
        {
            Reset();
        }
        else
        {
            SpecialTask.LoadData();
            foreach (var d in Tasks)
            {
                d.LoadData();
            }
        }

        // The season end can only be set or checked once network time is known, so this runs in
        // the callback.
        BaseSingleton<NetworkTime>.Ins.GetNetworkTime((DateTime dt) =>
        {
            if(EndDate == 0)
            {
                CheckEndDate();
            }
            else
            {
                CheckSeasonState();
            }
        }, true);

        CheckOpen();
    }

    /// <summary>
    /// 重置本地数据
    /// </summary>
    public void Reset()
    {
        // Reset saves, so an in-progress season is lost on disk at once.
        Lv = Point = 0;
        FreeRcv.Clear();
        RewardRcv.Clear();
        Tasks.Clear();
        LastOpenChest = 0;
        EndDate = 0;
        UnLock = false;

        SetSpecialTask(true);

        var groupTasks = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.GetTasksByGroup(1);
        foreach (var t in groupTasks)
        {
            if (!Tasks.Exists(d => d.Id == t.Id))
            {
                Tasks.Add(new SeasonTask(t.Id));
            }
        }

        Save();
    }

    /// <summary>
    /// 设置特别任务
    /// </summary>
    public void SetSpecialTask(bool reset = false)
    {
        if(reset)
        {
            SpecialIndex = 0;
        }
        else
        {
            SpecialIndex++;
        }

        var groupTasks = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.GetTasksByGroup(2);

        if(groupTasks == null || groupTasks.Count <= 0)
        {
            Debug.LogWarning("表里无特别任务");
            return;
        }    

        // Group-2 tasks are handed out in table order; past the end a random one is chosen,
        // excluding the current id so it is not repeated back-to-back.
        if (SpecialIndex < groupTasks.Count)
        {
            SpecialTask = new SeasonTask(groupTasks[SpecialIndex]);
        }
        else
        {
            // This removes from the list the table returned, so it relies on GetTasksByGroup
            // returning a copy.
            groupTasks.RemoveAll(t => t.Id == SpecialTask.Id);
            SpecialTask = new SeasonTask(groupTasks[RandomTool.Range(0, groupTasks.Count)]);
        }
    }

    /// <summary>
    /// 记录任务
    /// </summary>
    private void Record(TaskType type, string condition, long num)
    {
        // Events before the pass unlocks are dropped, not queued.
        if (!isOpen)
            return;

        isComplete = false;

        int showReady = 0;

        TryRecord(SpecialTask, type, condition, num, ref isComplete);
        if (SpecialTask.Status == 1)
        {
            showReady++;
        }
        foreach (var t in Tasks)
        {
            TryRecord(t, type, condition, num, ref isComplete);
            if(t.Status == 1)
            {
                showReady++;
            }
        }
        Messenger<int>.Broadcast("RefreshSeasonTask", showReady);

        if (isComplete)
        {
            Messenger.Broadcast("RefreshSeasonInfo");
        }
    }

    /// <summary>
    /// Finished or claimed tasks (Status above 0) are skipped, and the pass is saved after every
    /// matching update.
    /// </summary>
    private void TryRecord(SeasonTask task, TaskType type, string condition, long num, ref bool isComplate)
    {
        if (task == null || task.Status > 0)
            return;

        if (task.Contains(type, condition))
        {
            task.UpdateNum(num);
            Save();

            if (task.Status == 1)
            {
                isComplate = true;
            }
        }
    }

    #region
    /// <summary>
    /// 是否连续签到
    /// </summary>
    public bool IsContinuousOpen()
    {
        // LastOpenChest is Unix seconds; when the day has changed it is moved to now, so a second
        // call on the same day returns false.
        var currDate = TimestampBgein.AddSeconds(LastOpenChest);

        int days = BaseSingleton<NetworkTime>.Ins.GetDays(currDate);
        if (days > 0) //跨天，更新最后开启宝箱的时间
        {
            LastOpenChest = CommonFunction.GetIntTime(BaseSingleton<NetworkTime>.Ins.NtpDateTime);
        }

        // Only a gap of exactly one day continues the streak.
        if (days == 1) //开启下一个宝箱时，相差一天
        {
            return true;
        }

        return false;
    }

    public static void Broadcast(TaskType type, string condition = null, long num = 1)
    {
        Messenger<TaskType, string, long>.Broadcast("TaskRecord", type, (condition == null) ? string.Empty : condition, num);
    }
    #endregion

    #region
    /// <summary>
    /// 赛季周期
    /// </summary>
    private void CheckSeasonState()
    {
        if (!BaseSingleton<NetworkTime>.Ins.IsConnected())
        {
            return;
        }

        // Seasons end on the network clock, not the device clock.
        int timestamp = CommonFunction.GetIntTime(BaseSingleton<NetworkTime>.Ins.NtpDateTime);

        if (EndDate < timestamp) //重置
        {
            ResetData();
        }
        else //倒计时：使用进入游戏时的网络时间，每秒检测一次，离赛季结束差值为零则重置
        {
            // The one-second timer is started on the main thread through Dispatch.
            SingletonManager.Ins.Dispatch(() => {
                Timer.AddTimer(1f, "CheckSeasonState", true, false).OnCompleted(() => { SeasonCountdown(); });
            });
        }
    }

    private void SeasonCountdown()
    {
        if (BaseSingleton<NetworkTime>.Ins.GetSeconds(EndDate) <= 0)
        {
            ResetData();
        }
    }

    /// <summary>
    /// 通行证可领状态
    /// </summary>
    public void CheckSeasonRewardState()
    {
        if (!BasePrefData<SeasonPass>.Instance.isOpen)
        {
            return;
        }

        int showReady = 0;

        // Levels 0 to Lv inclusive are claimable on the free track, and on the premium track only
        // once unlocked.
        for (int i = 0; i <= Lv; i++)
        {
            if (!FreeRcv.Contains(i))
            {
                showReady++;
            }

            if(UnLock && !RewardRcv.Contains(i))
            {
                showReady++;
            }
        }

        Messenger<string>.Broadcast("RefreshRedDot_SEASONPASS", showReady > 0 ? showReady.ToString() : string.Empty);
        GameControl.Instance.CheckRelicRedPoint();

        var taskShowReady = 0;
        if (SpecialTask.Status == 1)
        {
            taskShowReady++;
        }
        foreach (var t in Tasks)
        {
            if (t.Status == 1)
            {
                taskShowReady++;
            }
        }

        Messenger<int>.Broadcast("RefreshSeasonTask", taskShowReady);
    }

    public int GetCanGetCount()
    {
        int value = 0;
        if (SpecialTask.Status == 1)
        {
            value++;
        }
        foreach (var t in Tasks)
        {
            if (t.Status == 1)
            {
                value++;
            }
        }
        return value;
    }

    private void ResetData()
    {
        Reset();
        CheckEndDate();

        SingletonManager.Ins.Dispatch(()=> {
            Messenger.Broadcast("RefreshSeasonInfo");
            Messenger.Broadcast("RefreshSeasonReward");
            Messenger<int>.Broadcast("RefreshSeasonTask", 0);
            Messenger<string>.Broadcast("RefreshRedDot_SEASONPASS", "1");
            GameControl.Instance.CheckRelicRedPoint();
        });
    }

    private void CheckEndDate()
    {
        // 28800 is eight hours, shifting UTC seconds to UTC+8 before cutting to midnight.
        var timestamp = CommonFunction.GetIntTime(BaseSingleton<NetworkTime>.Ins.NtpDateTime) + 28800; //加上8小时时区差
        timestamp -= timestamp % 86400; //去除时间，只留下凌晨0点
        // The integer division already floors, so CeilToInt changes nothing. Ten days after
        // StartDate, at a 14-day period, this gives day 10.
        var days = Mathf.CeilToInt((timestamp - StartDate) / 86400) % DurationDays; //今日是赛季时间内的第几天

        var begin = TimestampBgein.AddSeconds(timestamp);
        // Stepping back days from today's midnight gives the season's first day; the end is
        // DurationDays later.
        begin = begin.AddDays(-days); //定位本赛季第一天
        begin = begin.AddHours(-8); //当前时间戳是北京时间，除去时区差，得到正确的起始0点
        var end = begin.AddDays(DurationDays);//结束时间在起始时间的基础上增加赛季持续天数

        EndDate = CommonFunction.GetIntTime(end);
    }
    #endregion

    #region
    /// <summary>
    /// 领取奖励
    /// </summary>
    public void GetSeasonReward(int lv, bool adv, string mark)
    {
        // Claims above the current level are refused; the same level can be added to the received
        // list more than once.
        if (lv > Lv)
            return;

        var temp = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Get(lv);
        if (temp == null)
            return;

        if (adv)
        {
            RewardRcv.Add(temp.ID);
        }
        else
        {
            FreeRcv.Add(temp.ID);
        }
        Save();

        CommonFunction.AddNewReward(BaseRefDataSingleton<RefRewardList, RewardData>.Instance.Get(adv ? temp.Reward : temp.FreeReward), 1, null, mark);

        CheckSeasonRewardState();
        Messenger.Broadcast("RefreshTaskRedPoint");
    }

    /// <summary>
    /// 领取任务奖励
    /// </summary>
    /// <param name="id"></param>
    public void GetTaskReward(int id)
    {
        // Point and level before the claim feed the slider animation as old/new pairs.
        var point = Point;
        var lv = Lv;

        if (id == SpecialTask.Id)
        {
            GetTaskReward(SpecialTask);
            // Claiming the special task at once replaces it with the next one.
            SetSpecialTask();
        }
        else
        {
            foreach (var t in Tasks)
            {
                if (id == t.Id)
                {
                    GetTaskReward(t);
                    break;
                }
            }
        }
        Save();

        Messenger.Broadcast("RefreshSeasonInfo");
        var taskShowReady = GetCanGetCount();
        Messenger<int>.Broadcast("RefreshSeasonTask", taskShowReady);
        Messenger<int[]>.Broadcast("UpdateSeasonLevelSlider", new int[] { point, Point, lv, Lv });
    }

    /// <summary>
    /// Only Status 1 (done, unclaimed) pays out; 2 marks it claimed.
    /// </summary>
    private void GetTaskReward(SeasonTask task)
    {
        if (task.Status != 1)
            return;
        task.Status = 2;
        Point += task.Data.RewardPoints;

        EventReportManager.Ins.Report(ReportType.Quest_FinishCount, "1");

        if (CheckUpgrade())
        {
            EventReportManager.Ins.Report(ReportType.Pass_Level, Lv);
            CheckSeasonRewardState();
        }
    }

    /// <summary>
    /// 检查是否可以升级
    /// </summary>
    /// <returns></returns>
    private bool CheckUpgrade()
    {
        // Surplus points roll over through several levels; with 150 points and costs of 100 then
        // 40, Lv rises by two and 10 remains.
        var temp = BaseRefDataSingleton<RefSeasonPassList, SeasonPassData>.Instance.Get(Lv + 1);
        if (temp != null && Point >= temp.Points)
        {
            Lv++;
            Point -= temp.Points;
            // The result is true whenever this level-up happened, whatever the recursive call
            // returns.
            return CheckUpgrade() || true;
        }
        return false;
    }
    

    public bool IsRewardRecved(int id, bool adv)
    {
        if (adv)
        {
            return RewardRcv.Contains(id);
        }
        else
        {
            return FreeRcv.Contains(id);
        }
    }

    public void PurchaseForUnLock()
    {
        UnLock = true;
        Save();
        Messenger.Broadcast("UnlockSeason");
        Messenger.Broadcast("RefreshSeasonReward");
        CheckSeasonRewardState();

        EventReportManager.Ins.Report(ReportType.Pass_Purchase, "Game");
    }
    #endregion

    [Serializable]
    public class SeasonTask
    {
        public int Id;
        public long Num;
        public int Status;
        public TaskData Data { get; private set; }

        public SeasonTask(int _id)
        {
            Id = _id;
            LoadData();
        }

        public SeasonTask(TaskData _data)
        {
            Id = _data.Id;
            SetData(_data);
        }

        public void LoadData()
        {
            var temp = BaseRefDataSingleton<RefTaskList, TaskData>.Instance.Get(Id);
            if (temp == null)
            {
                Debug.LogErrorFormat("任务{0}不存在", Id);
                return;
            }

            SetData(temp);
        }

        private SeasonTask SetData(TaskData _data)
        {
            Data = _data;
            return this;
        }

        /// <summary>
        /// 是否为特定事件执行激活器
        /// </summary>
        /// <returns></returns>
        public bool Contains(TaskType _type, string _condition)
        {
            if(IsNull())
            {
                return false;
            }

            // Skill kills also count toward plain Kill tasks, whatever their condition string.
            if (_type == TaskType.SkillToKill && Data.Type == (int)TaskType.Kill)
            {
                return true;
            }

            // A chest opening counts toward the streak task only on the day after the last one;
            // checking also moves LastOpenChest forward.
            if(_type == TaskType.OpenChest_Total && Data.Type == (int)TaskType.OpenChest_Continuous && BasePrefData<SeasonPass>.Instance.IsContinuousOpen())
            {
                return true;
            }

            return Data.Type == (int)_type && Data.Condition.Equals(_condition);
        }

        /// <summary>
        /// 数据是否为空
        /// </summary>
        /// <returns></returns>
        public bool IsNull()
        {
            return Data == null;
        }

        public void UpdateNum(long _num)
        {
            if(Status > 0)
            {
                return;
            }

            Num += _num;
            // Progress is capped at the target, so extra events never carry over.
            if (Num >= Data.Num)
            {
                Num = Data.Num;
                Status = 1;
            }
        }

        public void Reset()
        {
            Num = 0;
            Status = 0;
        }
    }

    public enum TaskType
    {
        /// <summary>
        /// 技能合体
        /// </summary>
        SkillCombine = 1,

        /// <summary>
        /// 技能学习
        /// </summary>
        SkillLearn,
        /// <summary>
        /// 重生
        /// </summary>
        Reborn,
        /// <summary>
        /// 广告
        /// </summary>
        AdPlay,

        /// <summary>
        /// 装备合并
        /// </summary>
        EquipCombine,
        /// <summary>
        /// 装备升级
        /// </summary>
        EquipUpgrade,
        /// <summary>
        /// 戒指
        /// </summary>
        GetRing,
        /// <summary>
        /// 武器
        /// </summary>
        GetWeapon,
        /// <summary>
        /// 护甲
        /// </summary>
        GetArmor,

        /// <summary>
        /// 连续签到
        /// </summary>
        OpenChest_Continuous,
        /// <summary>
        /// 击杀
        /// </summary>
        Kill,
        /// <summary>
        /// 累计获取金币
        /// </summary>
        GetMoney_Total,

        /// <summary>
        /// 累计开启宝箱
        /// </summary>
        OpenChest_Total,

        /// <summary>
        /// 触发技能次数
        /// </summary>
        SkillTrigger,

        /// <summary>
        /// 技能杀敌数
        /// </summary>
        SkillToKill,
    }
}
