/*
 * Routes string-keyed events to typed handlers that take two or three arguments. Every call goes
 * through MessengerInternal, which holds the registrations. Listeners are added and removed by
 * event name. A broadcast fetches the handlers stored under that name with the matching delegate
 * type and calls each one with the given arguments. The Func overloads let a handler return a
 * value, and the broadcaster receives it through a returnCall callback, once per handler.
 * Broadcasts without an explicit mode use MessengerInternal.DEFAULT_MODE. MessengerEvent gathers
 * the event names shared across screens, including the per-feature red-dot keys.
 */
using System;
using System.Linq;

/// <summary>
/// Messenger2
/// Public Messenger class for public messenger.
/// </summary>
/// <typeparam name="T">The 1st parameter type.</typeparam>
/// <typeparam name="U">The 2nd parameter type.</typeparam>
public static class Messenger<T, U>
{
    

    /// <summary>
    /// Registers an Action handler for eventType. Pass the same delegate to RemoveListener to
    /// unregister it.
    /// </summary>
    public static void AddListener(string eventType, Action<T, U> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    /// <summary>
    /// Registers a handler that returns a value. Only the Broadcast overloads that take a
    /// returnCall with the same TReturn request handlers of this type.
    /// </summary>
    public static void AddListener<TReturn>(string eventType, Func<T, U, TReturn> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void RemoveListener(string eventType, Action<T, U> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void RemoveListener<TReturn>(string eventType, Func<T, U, TReturn> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1, U arg2)
    {
        Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, U arg2, Action<TReturn> returnCall)
    {
        Broadcast(eventType, arg1, arg2, returnCall, MessengerInternal.DEFAULT_MODE);
    }
    /// <summary>
    /// Broadcasts with an explicit mode. When OnBroadcasting returns false for this event and mode,
    /// no handler is called.
    /// </summary>
    public static void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        // Handlers are requested as Action<T, U>, the type stored by the first AddListener
        // overload.
        var del_tab = MessengerInternal.GetInvocationList<Action<T, U>>(eventType);
        foreach (var del in del_tab)
        {
            del(arg1, arg2);
        }
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, U arg2, Action<TReturn> returnCall, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        // Select is lazy, so each handler runs only when the loop reaches it, and its result goes
        // to returnCall before the next handler runs. With three handlers, returnCall is called
        // three times, interleaved with them.
        var del_tab = MessengerInternal.GetInvocationList<Func<T, U, TReturn>>(eventType).Select(del => del(arg1, arg2));
        foreach (var del in del_tab)
        {
            returnCall(del);
        }
    }
}

/// <summary>
/// Messenger3
/// Public Messenger class for public messenger.
/// </summary>
/// <typeparam name="T">The 1st parameter type.</typeparam>
/// <typeparam name="U">The 2nd parameter type.</typeparam>
/// <typeparam name="V">The 3rd parameter type.</typeparam>
public static class Messenger<T, U, V>
{


    /// <summary>
    /// Works like the two-argument class, with a third argument V passed through to the handlers.
    /// </summary>
    public static void AddListener(string eventType, Action<T, U, V> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void AddListener<TReturn>(string eventType, Func<T, U, V, TReturn> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void RemoveListener(string eventType, Action<T, U, V> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void RemoveListener<TReturn>(string eventType, Func<T, U, V, TReturn> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void Broadcast(string eventType, T arg1, U arg2, V arg3)
    {
        Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, U arg2, V arg3, Action<TReturn> returnCall)
    {
        Broadcast(eventType, arg1, arg2, arg3, returnCall, MessengerInternal.DEFAULT_MODE);
    }
    public static void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        var del_tab = MessengerInternal.GetInvocationList<Action<T, U, V>>(eventType);
        foreach (var del in del_tab)
        {
            del(arg1, arg2, arg3);
        }
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, U arg2, V arg3, Action<TReturn> returnCall, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        // As in the two-argument version, each handler runs lazily and its result is handed
        // straight to returnCall.
        var del_tab = MessengerInternal.GetInvocationList<Func<T, U, V, TReturn>>(eventType).Select(del => del(arg1, arg2, arg3));
        foreach (var del in del_tab)
        {
            returnCall(del);
        }
    }
}

/// <summary>
/// Event-name strings shared by broadcasters and listeners. A sender and a receiver only meet if
/// they use the identical string.
/// </summary>
public class MessengerEvent
{
    /// <summary>
    /// 货币
    /// </summary>
    public const string RefreshCurrency= "RefreshCurrency";
    /// <summary>
    /// 本地文本
    /// </summary>
    public const string RefreshLocalText = "RefreshLocalText";
    /// <summary>
    /// 刷新装备数据
    /// </summary>
    public const string RefreshEquipData = "RefreshEquipData";
    /// <summary>
    /// 刷新钥匙状态
    /// </summary>
    public const string RefreshKeyState = "RefreshKeyState";
    public const string RefreshGuarantState = "RefreshGuarantState";
    /// <summary>
    /// 刷新卡牌
    /// </summary>
    public const string RefreshCard = "RefreshCard";

    /// <summary>
    /// refresh red points
    /// </summary>
    public static string RefreshRedDot(string type){ return "RefreshRedDot_" + type.ToUpper(); }
    
    /// <summary>
    /// Precomputed red-dot keys. For example, RefreshRedDot("seasonpass") upper-cases its argument
    /// to give "RefreshRedDot_SEASONPASS", the value of RefreshRedDot_SPReward.
    /// </summary>
    public const string RefreshRedDot_Relic = "RefreshRedDot_RELIC";
    public const string RefreshRedDot_Card = "RefreshRedDot_CARD";
    public const string RefreshRedDot_Equip = "RefreshRedDot_EQUIP";
    public const string RefreshRedDot_Shop = "RefreshRedDot_SHOP";
    public const string RefreshRedDot_SPReward = "RefreshRedDot_SEASONPASS";
    public const string RefreshRedDot_Task = "RefreshRedDot_TASK";
    public const string RefreshRedDot_Trial = "RefreshRedDot_TRIAL";
    public const string RefreshRedDot_CombinePassive = "RefreshRedDot_COMBINEPASSIVE";
    public const string RefreshRedDot_Talent = "RefreshRedDot_TALENT";
    /// <summary>
    /// 任务数值使用记录
    /// </summary>
    public const string TaskRecord = "TaskRecord";
    #region SeasonPass
    /// <summary>
    /// Season-pass events. UnlockScrollButton carries a key, and ScrollButton treats an empty key
    /// as applying to every button.
    /// </summary>
    public const string ResetSeason = "ResetSeason";
    public const string UnlockSeason = "UnlockSeason";
    public const string RefreshSeasonInfo = "RefreshSeasonInfo";
    public const string RefreshSeasonReward = "RefreshSeasonReward";
    public const string RefreshSeasonTask = "RefreshSeasonTask";
    public const string UpdateSeasonLevelSlider = "UpdateSeasonLevelSlider";
    public const string UnlockScrollButton = "UnlockScrollButton";
    #endregion
}
