using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventReportManager : MonoBehaviour
{
    public static EventReportManager ins;

    public static EventReportManager Ins
    {
        get
        {
            // Falls back to a scene search when Awake has not run yet or the instance was
            // destroyed. This can still return null.
            if (ins == null)
                ins = FindObjectOfType<EventReportManager>();
            return ins;

        }
    }
    private void Awake()
    {
        ins = this;
    }

    // Start is called before the first frame update
    IEnumerator Start()
    {
        // The editor skips the startup reports entirely. The one-second wait gives other systems
        // time to load their data first.
        if (Application.platform == RuntimePlatform.WindowsEditor)
            yield break;
        yield return new WaitForSeconds(1);

        // 888 is a sentinel meaning the key was never saved, so Init_Game is reported only once
        // per install.
        if (PlayerPrefs.GetInt("ReportType_Init_Game", 888) == 888)
        {
            Report(ReportType.Init_Game, "Game");
            PlayerPrefs.SetInt("ReportType_Init_Game", 1);
        }

        // The day count is stored for AdsManager, which reads it on each ad play.
        int loginDays = CommonFunction.GetDays(CommonFunction.GetLongTime(System.DateTime.Now), BasePrefData<PlayerData>.Instance.RegisterDate);
        PlayerPrefs.SetInt("LoginDays", loginDays);

    }

    /// <summary>
    /// 主动上传事件
    /// </summary>
    /// <param name="reportType"></param>
    /// <param name="param1"></param>
    public void Report(ReportType reportType, object param1)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
    
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("param", param1);

    }

    /// <summary>
    /// 主动上传事件(不要用这个方法)共享参数：如果key，value超过5位数
    /// </summary>
    /// <param name="reportType"></param>
    /// <param name="key"></param>
    /// <param name="value"></param>
    public void Report(ReportType reportType, string key, object value)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add(key, value);

    }
    public void ReportTapDB(string code, params KeyValuePair<string, object>[] dic)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;

        Dictionary<string, object> keyValuePairs = new Dictionary<string, object>();
        foreach (var item in dic)
        {
            keyValuePairs.Add(item.Key, item.Value);
        }
    }
    public void ReportAdsCountByType(ADType type)
    {
        string key = type.ToString();
        // The count is kept per ad type under the enum name as the key, and it persists across
        // sessions.
        int nowCount = PlayerPrefs.GetInt(key, 0);
        nowCount += 1;
        PlayerPrefs.SetInt(key, nowCount);

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("Type", key);
        dic.Add("Count", nowCount);

        dic.Clear();
        dic.Add("param", 1);
        dic.Add("total", nowCount);
    }

    public void ReportUser(string id)
    {
    }
    public void ReportLevel(int lvl)
    {
        Report(ReportType.Data_PlayerLevel, lvl);
    }



    void OnApplicationPause(bool pauseStatus)
    {
    }

    void OnApplicationQuit()
    {
    }


}
