/*
 * Keeps one persistent manager that boots the game, ticks global systems each frame and moves
 * between the main scene and battles. Start initializes control and config, then loads the
 * reference tables. Banned rows are removed, player data defaulted or overridden and the user
 * reported only in the callback after that load. EnterGame spends stamina before loading the fight
 * and map scenes, and Dispatch queues actions for Update to run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SingletonManager : MonoBehaviour
{
    public static readonly int ColorProp = Shader.PropertyToID("_Color");

    /// <summary>
    /// 光颜色值
    /// </summary>
    public static readonly int ShineColorProp = Shader.PropertyToID("_ShineColor");

    private Queue<Action> EventQueue = new Queue<Action>();

    public static SingletonManager Ins;

    private MobilePostProcessing blurOptimized;

    /// <summary>
    /// 全局资源配置
    /// </summary>
    public ResourcesSO resSO { get; private set; }

    private void Awake()
    {
        // The first instance survives scene loads, and any later copy destroys itself, so Ins
        // keeps the first one.
        if (Ins == null)
        {
            Ins = this;
            UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
            DontDestroyOnLoad(gameObject);
            resSO = Resources.Load(ResourcesSO.ResPath) as ResourcesSO;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        GameControl.Instance.Init();
        BaseSingleton<MgrRefData>.Ins.Init();
        BaseSingleton<MgrRefData>.Ins.StartLoad2(RefDataLoadOver);
        GameConfig.Instance.Init();
    }
    /// <summary>
    /// 战斗数据加载完毕的回调（在这之后才可以获取数据配置）
    /// </summary>
    void RefDataLoadOver()
    {
        BanConfigData();
        if (string.IsNullOrEmpty(BasePrefData<PlayerData>.Instance.Uid))
        {
            Debug.Log("不存在账号信息 则初始化账号信息  ");
            BasePrefData<PlayerData>.Instance.SetDefault();
        }
        // Nonzero test values from GameConfig overwrite the saved diamonds and gold on each launch
        // and are saved at once.
        if (GameConfig.Instance.测试宝石 > 0)
        {
            BasePrefData<PlayerData>.Instance.Diamond = GameConfig.Instance.测试宝石;
            BasePrefData<PlayerData>.Instance.Save();
        }
        if (GameConfig.Instance.测试金币 > 0)
        {
            BasePrefData<PlayerData>.Instance.Gold = GameConfig.Instance.测试金币;
            BasePrefData<PlayerData>.Instance.Save();
        }
        //每次进入游戏上报用户信息
        EventReportManager.ins.ReportUser(BasePrefData<PlayerData>.Instance.Uid);

        //上报玩家等级
        EventReportManager.ins.ReportLevel(BasePrefData<PlayerData>.Instance.Level);
    }
    void OnSceneLoaded(Scene scene, LoadSceneMode loadingMode)
    {
        // -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on; it is set again on
        // every scene load.
        Screen.sleepTimeout = -1;
    }

    public void EnterGame(bool castEnergy = true)
    {
        // Players below guide level 5 enter for free. Example: at level 3 with castEnergy true,
        // the cost is still 0 instead of 5.
        if (BasePrefData<PlayerData>.Instance.HandGuideLevel < 5)
        {
            castEnergy = false;
        }
        LoadingCanvas.Instance.Open();
        // Fight data is reset and the scene loaded only inside the callback, after the energy step
        // has finished.
        if (!CommonFunction.ProcessingPlayerEnergy(castEnergy ? 5 : 0, false, Vector3.zero, () =>
        {
            BasePrefData<FightData>.Instance.Init();
            LoadGameScene();
        }))
        {
            // Refused for want of energy: nothing loads, so the loading screen closes again.
            LoadingCanvas.Instance.Close();
        }
    }

    void LoadGameScene()
    {
        Loader.LoadSceneAsync(Loader.Scenes.Fight, LoadSceneMode.Single);
        if (GameConfig.Instance.随机战斗地图)
        {
            // Random.Range with ints excludes the upper bound, so the map is one of S1 to S13.
            Loader.LoadSceneAsync("S"+UnityEngine.Random.Range(1,14).ToString(), LoadSceneMode.Additive);
        }
        else
            Loader.LoadSceneAsync(GameControl.Instance.LevelData.Res, LoadSceneMode.Additive);

        AudioManager.Instance.StopMusic();
    }

    public void ExitGame(bool reset = false)
    {
        if (reset)
            GameControl.Instance.ResetGameData();
        GameModel.Instance.ExitingBattle = true;
        // Loading Main as Single also unloads the fight scene and its additive map scene.
        Loader.LoadSceneAsync(Loader.Scenes.Main, LoadSceneMode.Single);
    }

    /// <summary>
    /// Both branches pass the current local device time through GetLongTime; the callback runs
    /// synchronously and is skipped when null.
    /// </summary>
    public void OnGetNetWebTimeStamp(Action<long> _ac, bool _isLogin = false)
    {
        if (!_isLogin)
        {
            long times = 0;
            times = CommonFunction.GetLongTime(DateTime.Now);
            if (_ac != null)
                _ac(times);
            return;
        }
        long loginTime = CommonFunction.GetLongTime(DateTime.Now);
        if (_ac != null)
            _ac(loginTime);
    }

    // Update is called once per frame
    public void Update()
    {
        // Only one queued action runs per frame. Three Dispatch calls in one frame run over the
        // next three frames, in order.
        if (EventQueue.Count > 0)
        {
            EventQueue.Dequeue().Invoke();
        }
        Valnotia.Timer.TimerManager.Instance.OnUpdate(Time.deltaTime);

        GameControl.Instance.Update();
    }


    public void Dispatch(Action action)
    {
        EventQueue.Enqueue(action);
    }

    public void SetBlur(bool value)
    {
        // The component is looked up lazily and retried on later calls while none is found. A
        // destroyed camera's component compares as null, so a new main camera gets searched.
        if (blurOptimized == null && Camera.main != null)
        {
            blurOptimized = Camera.main.GetComponent<MobilePostProcessing>();
        }

        if (blurOptimized != null)
        {
            blurOptimized.enabled = value;
        }
    }
    void BanConfigData()
    {
        // Banned rows are gathered first and removed afterwards, because removing inside the index
        // loop would skip the entry after each removal.
        List<MonsterData> list = new List<MonsterData>();
        for (int i = 0; i < BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.Count; i++)
        {
            var data = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList[i];
            if (data.Ban > 0)
                list.Add(data);
        }
        for (int i = 0; i < list.Count; i++)
        {
            BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.Remove(list[i]);
        }

        List<SkillConfigData> list2 = new List<SkillConfigData>();
        for (int i = 0; i < BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.Count; i++)
        {
            var data = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList[i];
            if (data.Ban > 0)
                list2.Add(data);
        }
        for (int i = 0; i < list2.Count; i++)
        {
            BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.Remove(list2[i]);
        }
    }

    public void OnApplicationPause(bool isPause)
    {
        GameControl.Instance.OnApplicationPause(isPause);
    }
}
