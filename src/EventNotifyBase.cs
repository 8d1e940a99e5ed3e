/*
 * Keeps one combined delegate per key and supports adding, removing and invoking it with zero to
 * three arguments, plus listeners that return a value. Adds and broadcasts first ensure the key
 * exists with a null entry. Adds then cast the stored delegate to the requested type and combine,
 * while removals subtract and leave the key in place even when nothing remains. Only release(key)
 * and CleanUp delete keys.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventNotifyBase<K>
{
    /// <summary>
    /// Each value is a multicast delegate whose type every later add, release and broadcast on that
    /// key must match.
    /// </summary>
    private Dictionary<K, System.Delegate> table = new Dictionary<K, System.Delegate>();

    #region 修改listener

    public void add(K key, Callback callback)
    {
        AllocDelegate(key);

        // A null entry casts to any delegate type, and null plus callback gives callback. A
        // non-null entry of another type throws InvalidCastException, e.g. adding a Callback<int>
        // to a key holding a Callback.
        table[key] = (Callback)table[key] + callback;
    }

    public void add<T>(K key, Callback<T> callback)
    {
        AllocDelegate(key);

        table[key] = (Callback<T>)table[key] + callback;
    }

    public void add<T, U>(K key, Callback<T, U> callback)
    {
        AllocDelegate(key);

        table[key] = (Callback<T, U>)table[key] + callback;
    }

    public void add<T, U, W>(K key, Callback<T, U, W> callback)
    {
        AllocDelegate(key);

        table[key] = (Callback<T, U, W>)table[key] + callback;
    }

    public void release(K key, Callback callback)
    {
        if (!table.ContainsKey(key))
            return;

        // Removing a listener that is not registered changes nothing; removing the last one leaves
        // a null entry under the key.
        table[key] = (Callback)table[key] - callback;
    }

    public void release<T>(K key, Callback<T> callback)
    {
        if (!table.ContainsKey(key))
            return;

        table[key] = (Callback<T>)table[key] - callback;
    }

    public void release<T, U>(K key, Callback<T, U> callback)
    {
        if (!table.ContainsKey(key))
            return;

        table[key] = (Callback<T, U>)table[key] - callback;
    }

    public void release<T, U, W>(K key, Callback<T, U, W> callback)
    {
        if (!table.ContainsKey(key))
            return;

        table[key] = (Callback<T, U, W>)table[key] - callback;
    }

    //for release notice in one time 
    public void release(K key)
    {
        ReleaseDelegate(key);
    }

    #endregion

    #region 通知

    public void broadcast(K key)
    {
        AllocDelegate(key);
        // This zero-argument broadcast has no try/catch, so a listener's exception or a signature
        // mismatch reaches the caller.
        if (table[key] != null)
            ((Callback)table[key])();
    }

    public void broadcast<T>(K key, T arg1)
    {
        // A cast error or a listener's exception is logged with the key and swallowed; listeners
        // after a throwing one in the multicast are skipped.
        try
        {
            AllocDelegate(key);
            if (table[key] != null)
                ((Callback<T>)table[key])(arg1);
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("{0}:[{1}]", e.ToString(), key));
        }
    }

    public void broadcast<T, U>(K key, T arg1, U arg2)
    {
        try
        {
            AllocDelegate(key);
            if (table[key] != null)
                ((Callback<T, U>)table[key])(arg1, arg2);
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("{0}:[{1}]", e.ToString(), key));
        }
    }

    public void broadcast<T, U, W>(K key, T arg1, U arg2, W arg3)
    {
        try
        {
            AllocDelegate(key);
            if (table[key] != null)
                ((Callback<T, U, W>)table[key])(arg1, arg2, arg3);
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("{0}:[{1}]", e.ToString(), key));
        }
    }

    #endregion

    #region 通知带返回

    public void addFun<T>(K key, Function<T> callback)
    {
        AllocDelegate(key);

        table[key] = (Function<T>)table[key] + callback;
    }

    public void addFun<T, U>(K key, Function<T, U> callback)
    {
        AllocDelegate(key);

        table[key] = (Function<T, U>)table[key] + callback;
    }

    public void releaseFun<T>(K key, Function<T> callback)
    {
        if (!table.ContainsKey(key))
            return;
        table[key] = (Function<T>)table[key] - callback;
    }

    public void releaseFun<T, U>(K key, Function<T, U> callback)
    {
        if (!table.ContainsKey(key))
            return;
        table[key] = (Function<T, U>)table[key] - callback;
    }

    public T broadcastFun<T>(K key)
    {
        AllocDelegate(key);
        // A multicast Func returns only the last listener's result; earlier results are discarded.
        if (table[key] != null)
            return ((Function<T>)table[key])();

        return default(T);
    }

    public T broadcastFun<T, U>(K key, U arg1)
    {
        AllocDelegate(key);
        if (table[key] != null)
            return ((Function<T, U>)table[key])(arg1);

        return default(T);
    }

    #endregion

    public void CleanUp()
    {
        table.Clear();
    }

    #region 内存分配

    private void AllocDelegate(K key)
    {
        // Adding null lets the casts and the delegate combination in the add methods start from an
        // empty delegate.
        if (!table.ContainsKey(key))
            table.Add(key, null);
    }

    private void ReleaseDelegate(K key)
    {
        if (table.ContainsKey(key))
        {
            table[key] = null;
            table.Remove(key);
        }
    }

    #endregion
}
