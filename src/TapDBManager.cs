/*
 * Keeps one analytics component alive across scenes. It starts the TalkingData session, then
 * restores the player's profile id and first-login stamp from PlayerPrefs, or creates and saves
 * them, and reports the player's level. Login must run before SetLevel, because SetLevel writes to
 * the profile that Login creates. Returning from pause registers the profile and level again, and
 * Update polls push data every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class TapDBManager : MonoBehaviour
{

    public static TapDBManager Instance;

    private TDGAProfile profile;
    private string profileId;

    /// <summary>
    /// 帮助开发分析player第一次登陆游戏的时间
    /// </summary>
    private int firstLoginDate;

    /// <summary>
    /// The first instance is kept; any later copy destroys itself, so Instance always points at the
    /// surviving object.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad (this.gameObject);
        }
    }

    void Start ()
    {
        TalkingDataGA.BackgroundSessionEnabled ();
        // Login runs only after the session has been started here.
        TalkingDataGA.OnStart (GlobalSetting.Instance.APPID, GlobalSetting.Instance.CHANNELID);
        // Ap来自APP的AppID及其的渠道标记(可为空)
        Login ();
    }

    /// <summary>
    /// 用户账号系统登陆（建议登录成功或读取账号成功时尽快调用）
    /// 取玩家帐号的token方法可自定义实现，比如用户ID、角色ID等。
    /// 玩家第一次登陆的时间
    /// </summary>
    public void Login ()
    { 
        profileId = PlayerPrefs.GetString ("TapDB.User", string.Empty);
        // An empty value means no id has been saved on this install yet.
        if (string.IsNullOrEmpty (profileId))
        {
            // The id is the device id, a slash and the current time to the minute. It is saved so
            // later launches reuse it unchanged.
            profileId = TalkingDataGA.GetDeviceId () + "/" + System.DateTime.Now.ToString ("yyyy-MM-dd HH:mm");
            PlayerPrefs.SetString ("TapDB.User", profileId);
            firstLoginDate = CommonFunction.GetIntTime (System.DateTime.Now);
            PlayerPrefs.SetInt ("TapDB.FirstLoginDate", firstLoginDate);
        }
        else
        {
            // If the key was never written, GetInt returns 0.
            firstLoginDate = PlayerPrefs.GetInt ("TapDB.FirstLoginDate");
        }
        profile = TDGAProfile.SetProfile (profileId);
        // The profile is assigned first, since SetLevel uses it.
        SetLevel (BasePrefData<PlayerData>.Instance.Level);
    }

    public bool IsPlayerFirstDay ()
    {
        // Returns true while GetDays, taken between now and the stored first-login stamp, is below
        // 1.
        if (CommonFunction.GetDays (CommonFunction.GetLongTime (System.DateTime.Now), firstLoginDate) >= 1)
        {
            return false;
        }
        return true;
    }

    void OnApplicationPause (bool pauseStatus)
    {
        // Runs on resume only (pauseStatus false). It is skipped if Login has not produced an id
        // yet.
        if (!pauseStatus)
        {
            if (!string.IsNullOrEmpty (profileId))
            {
                profile = TDGAProfile.SetProfile (profileId);
                SetLevel (BasePrefData<PlayerData> .Instance.Level);
            }
        }
    }

    /// <summary>
    /// 玩家等级
    /// </summary>
    /// <param name="level">Level.</param>
    public void SetLevel (int level)
    {
        // Needs Login to have run first, because profile is null until then.
        profile.SetLevel (level);
    }

    /// <summary>
    /// 自定义事件追踪
    /// （如需追踪获得道具、花费货币、付费等信息
    /// 使用 onReward、OnPurchase等方法)
    /// </summary>
    /// <param name="eventCode">Event code.</param>
    public void OnEvent (string eventCode, Dictionary< string,
            object> properties)
    {
        TalkingDataGA.OnEvent (eventCode, properties);
    }

    void Update ()
    {
        TalkingDataGA.SetDeviceToken ();
        TalkingDataGA.HandlePushMessage ();
    }

    void OnDestroy ()
    {
        // Ends the analytics session when the kept instance is destroyed.
        if (Instance == this)
        {
            TalkingDataGA.OnEnd ();
        }
    }
}
