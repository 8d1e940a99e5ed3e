using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

public class AdsManager : MonoBehaviour
{

    public static AdsManager instance;
    public static bool InADS = false;
    Callback RewardCallback = null;
    [HideInInspector]
    public bool needCheckCB;
    [HideInInspector]
    public bool needUseCB;
    bool isShowing = false;
    ADType nowADType;

 
    public const string Method_LoadAD = "IE_LoadAD";
    private void Awake()
    {
        // Only the first instance survives scene loads. Later copies destroy themselves before
        // they can replace it.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        if (instance == null)
        {
            instance = this;
        }
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
    }

    private bool IsRewardVideoReady()
    {
        return false;
    }

    /// <summary>
    /// 播放激励视频
    /// </summary>
    /// <param name="aDType">A ad type.</param>
    /// <param name="cb">Cb.</param>
    public void ShowRewardVideo(ADType aDType, Callback cb)
    {
        // The callback runs right away, without showing any video, so rewards are granted and no
        // ad events are reported.
        cb?.Invoke();
    }

    void ShowRewardVideo(ADType type)
    {
        ReportADEvent();
    }
    void OnRewardVideoClose()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            needUseCB = true;
            isShowing = false;
        }
    }


    void OnLoadFailed()
    {
        isShowing = false;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // After a load failure on a device, a retry starts after 3 s.
            LoadAdAndCheck(3f);
        }
    }

    void LoadAdAndCheck(float delay = 0f)
    {
        // Stopping the coroutine first keeps at most one load loop running. The string form of
        // StartCoroutine is used so that StopCoroutine can stop it by name.
        StopCoroutine(Method_LoadAD);
        StartCoroutine(Method_LoadAD, delay);

    }
    void OnPlayFailed()
    {
        //当广告播放失败的时候不发奖励。。
        InADS = false;
        isShowing = false;
        BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(2092);
    }
    void OnRewardCompleted()
    {
        isShowing = false;
        needCheckCB = true;
    }

    IEnumerator IE_LoadAD(float f)
    {

        DebugGame.Log(f + "秒后重新check广告", DebugColor.Null);
        yield return new WaitForSecondsRealtime(f);
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // While no video is ready, this polls every 4 s with real time, so a paused timescale
            // does not stall it. Since the readiness check always returns false, this loop never
            // exits.
            while (!IsRewardVideoReady())
            {
                DebugGame.Log("尝试加载广告。。", DebugColor.Null);
                yield return new WaitForSecondsRealtime(4f);
            }
        }

    }

    void ReportADEvent()
    {
        EventReportManager.Ins.Report(ReportType.Ads_Play, 1);
        EventReportManager.Ins.ReportAdsCountByType(nowADType);
        // The saved value counts days since registration, starting at 0, so adding 1 makes the
        // first day Day1. Only days 1 to 7 are reported, e.g. a stored 6 gives AdsPlay_Day7.
        int loginDays = PlayerPrefs.GetInt("LoginDays", 0) + 1;
        if (loginDays <= 7)
        {
            EventReportManager.Ins.ReportTapDB("AdsPlay_Day" + loginDays, new KeyValuePair<string, object>("param", 1));
        }
    }

    private void OnApplicationPause(bool isPause)
    {
    }
}
