/*
 * Gives argument-less string-named events static entry points, forwarding registration and removal
 * to MessengerInternal. Broadcasting asks MessengerInternal.OnBroadcasting whether to go on for
 * the given mode, then invokes each delegate in the list returned by GetInvocationList. The
 * returning variant passes each listener's result to returnCall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// MonoBehaviour中使用Messenger挂载消息
/// Ondestory中Remove掉
/// </summary>
public static class Messenger
{
    public static void AddListener(string eventType, Action handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void AddListener<TReturn>(string eventType, Func<TReturn> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }


    public static void RemoveListener(string eventType, Action handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void RemoveListener<TReturn>(string eventType, Func<TReturn> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }


    public static void Broadcast(string eventType)
    {
        // The overloads without a mode use MessengerInternal.DEFAULT_MODE.
        Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
    }

    public static void Broadcast<TReturn>(string eventType, Action<TReturn> returnCall)
    {
        Broadcast(eventType, returnCall, MessengerInternal.DEFAULT_MODE);
    }


    public static void Broadcast(string eventType, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        Action[] delagates = MessengerInternal.GetInvocationList<Action>(eventType);
        foreach (Action del in delagates)
        {
            // There is no exception handling here: a throwing listener stops the loop, and the
            // exception reaches the caller.
            del();
        }
    }

    public static void Broadcast<TReturn>(string eventType, Action<TReturn> returnCall, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        Func<TReturn>[] delagates = MessengerInternal.GetInvocationList<Func<TReturn>>(eventType);
        // Select is lazy, so listener calls and returnCall calls alternate, one result at a time
        // in list order.
        IEnumerable<TReturn> retList = delagates.Cast<Func<TReturn>>().Select(del => del());
        foreach (TReturn ret in retList)
        {
            returnCall(ret);
        }
    }
}
