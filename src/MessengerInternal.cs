/*
 * Holds the listeners of Messenger, Messenger<T>, <T,U> and <T,U,V> by event name. One name can
 * hold handlers of several delegate types; a broadcast asks GetInvocationList for the handlers of
 * its own type, in the order they were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MessengerInternal
{
    /// <summary>
    /// Many events are broadcast before any screen listens to them.
    /// </summary>
    public const MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

    private static Dictionary<string, List<Delegate>> eventTable = new Dictionary<string, List<Delegate>>();

    public static void AddListener(string eventType, Delegate handler)
    {
        List<Delegate> list;
        if (!eventTable.TryGetValue(eventType, out list))
        {
            list = new List<Delegate>();
            eventTable.Add(eventType, list);
        }
        list.Add(handler);
    }

    public static void RemoveListener(string eventType, Delegate handler)
    {
        List<Delegate> list;
        if (eventTable.TryGetValue(eventType, out list))
        {
            list.Remove(handler);
        }
    }

    /// <summary>
    /// False when REQUIRE_LISTENER is asked and nothing listens; the broadcast then calls no one.
    /// </summary>
    public static bool OnBroadcasting(string eventType, MessengerMode mode)
    {
        if (mode == MessengerMode.REQUIRE_LISTENER)
        {
            List<Delegate> list;
            if (!eventTable.TryGetValue(eventType, out list) || list.Count == 0)
            {
                Debug.LogError("Broadcasting message " + eventType + " but no listener found.");
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// A copy, so listeners may add or remove themselves while the broadcast runs.
    /// </summary>
    public static T[] GetInvocationList<T>(string eventType)
    {
        List<Delegate> list;
        if (!eventTable.TryGetValue(eventType, out list))
        {
            return new T[0];
        }
        return list.OfType<T>().ToArray();
    }
}
