/*
 * Does for one-argument string-named events what Messenger does without arguments. Registration
 * and removal go to MessengerInternal. Once OnBroadcasting allows it for the mode, a broadcast
 * calls each delegate from GetInvocationList with arg1, optionally handing every returned value to
 * returnCall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Messenger<T>
{
    public static void AddListener(string eventType, Action<T> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void AddListener<TReturn>(string eventType, Func<T, TReturn> handler)
    {
        MessengerInternal.AddListener(eventType, handler);
    }

    public static void RemoveListener(string eventType, Action<T> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }

    public static void RemoveListener<TReturn>(string eventType, Func<T, TReturn> handler)
    {
        MessengerInternal.RemoveListener(eventType, handler);
    }


    public static void Broadcast(string eventType, T arg1)
    {
        // Without a mode argument, MessengerInternal.DEFAULT_MODE applies.
        Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, Action<TReturn> returnCall)
    {
        Broadcast(eventType, arg1, returnCall, MessengerInternal.DEFAULT_MODE);
    }


    public static void Broadcast(string eventType, T arg1, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        Action<T>[] delagates = MessengerInternal.GetInvocationList<Action<T>>(eventType);
        foreach (Action<T> del in delagates)
        {
            // An exception from a listener is not caught, so later listeners are skipped and the
            // exception reaches the caller.
            del(arg1);
        }
    }

    public static void Broadcast<TReturn>(string eventType, T arg1, Action<TReturn> returnCall, MessengerMode mode)
    {
        if (!MessengerInternal.OnBroadcasting(eventType, mode))
        {
            return;
        }

        Func<T, TReturn>[] delagates = MessengerInternal.GetInvocationList<Func<T, TReturn>>(eventType);
        // Each listener receives the same arg1, and because Select is lazy, each result goes to
        // returnCall before the next listener runs.
        IEnumerable<TReturn> retList = delagates.Cast<Func<T, TReturn>>().Select(del => del(arg1));
        foreach (TReturn ret in retList)
        {
            returnCall(ret);
        }
    }
}
