/*
 * Provides one scene-wide hub for ushort-keyed events. The static methods locate the EventNotify
 * component in the scene and forward registration, removal and broadcasts to an EventNotifyBase,
 * covering up to three arguments plus value-returning listeners. When no instance can be found,
 * every static call returns without effect and BroadcastmsgFun yields default. The instance is
 * looked up lazily and forgotten on destroy, and its listeners are cleared along with it.
 */
using System;
using UnityEngine;

/// <summary>
/// 消息系统
/// 注册消息 在MonoBehaviour需要用的时候注册进去 在Ondestory的时候解除注册  防止委托数量过多无法回收
/// </summary>
public class EventNotify : MonoBehaviour
{
    /// <summary>
    /// Holds every listener registered through this instance; it is emptied by CleanUp and by
    /// OnDestroy.
    /// </summary>
    private EventNotifyBase<ushort> notify = new EventNotifyBase<ushort>();

    #region 单例对象

    private static EventNotify mInst;

    public static EventNotify Inst
    {
        get
        {
            // The scene is searched only while nothing is cached, so after OnDestroy resets mInst
            // the next access searches again.
            if (mInst == null)
            {
                GameObject go = GameObject.Find("__EventNotify");
                // FindObjectOfType returns an active EventNotify or null; with null, every static
                // method below does nothing.
                UnityEngine.Object objInst = FindObjectOfType(typeof(EventNotify));
                if (objInst != null)
                    mInst = objInst as EventNotify;
            }

            return mInst;
        }
    }

    #endregion

    #region 静态调用

    /// <summary>
    /// Listeners under one key are combined into a single delegate, so a key must keep one
    /// signature; mixing Callback and Callback&lt;T&gt; on the same key fails the cast inside
    /// EventNotifyBase.
    /// </summary>
    public static void Add(ushort key, Callback callback)
    {
        if (Inst == null)
            return;

        Inst.add(key, callback);
    }

    public static void Add<T>(ushort key, Callback<T> callback)
    {
        if (Inst == null)
            return;

        Inst.add<T>(key, callback);
    }

    public static void Add<T, U>(ushort key, Callback<T, U> callback)
    {
        if (Inst == null)
            return;

        Inst.add<T, U>(key, callback);
    }

    public static void Add<T, U, W>(ushort key, Callback<T, U, W> callback)
    {
        if (Inst == null)
            return;

        Inst.add<T, U, W>(key, callback);
    }

    public static void AddFun<T>(ushort key, Function<T> callback)
    {
        if (Inst == null)
            return;

        Inst.addFun<T>(key, callback);
    }

    /// <summary>
    /// Removes the key entirely, dropping all of its listeners whatever their signature.
    /// </summary>
    public static void Release(ushort key)
    {
        if (Inst == null)
            return;

        Inst.release(key);
    }

    public static void Release(ushort key, Callback callback)
    {
        if (Inst == null)
            return;

        Inst.release(key, callback);
    }

    public static void Release<T>(ushort key, Callback<T> callback)
    {
        if (Inst == null)
            return;

        Inst.release<T>(key, callback);
    }

    public static void Release<T, U>(ushort key, Callback<T, U> callback)
    {
        if (Inst == null)
            return;

        Inst.release<T, U>(key, callback);
    }

    public static void Release<T, U, W>(ushort key, Callback<T, U, W> callback)
    {
        if (Inst == null)
            return;

        Inst.release<T, U, W>(key, callback);
    }

    public static void ReleaseFun<T>(ushort key, Function<T> callback)
    {
        if (Inst == null)
            return;

        Inst.releaseFun<T>(key, callback);
    }

    /// <summary>
    /// Broadcasting a key that nobody registered still creates an empty entry for it.
    /// </summary>
    public static void Broadcastmsg(ushort key)
    {
        if (Inst == null)
            return;

        Inst.broadcast(key);
    }

    /// <summary>
    /// The argument types must match the types the listeners were registered with, or
    /// EventNotifyBase logs the cast error.
    /// </summary>
    public static void Broadcastmsg<T>(ushort key, T arg1)
    {
        if (Inst == null)
            return;

        Inst.broadcast<T>(key, arg1);
    }

    public static void Broadcastmsg<T, U>(ushort key, T arg1, U arg2)
    {
        if (Inst == null)
            return;

        Inst.broadcast<T, U>(key, arg1, arg2);
    }

    public static void Broadcastmsg<T, U, W>(ushort key, T arg1, U arg2, W arg3)
    {
        if (Inst == null)
            return;

        Inst.broadcast<T, U, W>(key, arg1, arg2, arg3);
    }

    /// <summary>
    /// With several value-returning listeners, only the last one's result comes back; with none,
    /// the result is default(T).
    /// </summary>
    public static T BroadcastmsgFun<T>(ushort key)
    {
        if (Inst == null)
            return default(T);

        return Inst.broadcastFun<T>(key);
    }

    /// <summary>
    /// Clears the listeners of every key, so components registered earlier must register again.
    /// </summary>
    public static void CleanUpAll()
    {
        if (Inst == null)
            return;

        Inst.CleanUp();
    }

    #endregion

    #region 功能函数

    /// <summary>
    /// Instance pass-throughs to notify; the static methods reach them through Inst.
    /// </summary>
    protected void add(ushort key, Callback callback)
    {
        notify.add(key, callback);
    }

    protected void add<T>(ushort key, Callback<T> callback)
    {
        notify.add<T>(key, callback);
    }

    protected void add<T, U>(ushort key, Callback<T, U> callback)
    {
        notify.add<T, U>(key, callback);
    }

    protected void add<T, U, W>(ushort key, Callback<T, U, W> callback)
    {
        notify.add<T, U, W>(key, callback);
    }

    protected void addFun<T>(ushort key, Function<T> callback)
    {
        notify.addFun<T>(key, callback);
    }

    protected void release(ushort key, Callback callback)
    {
        notify.release(key, callback);
    }

    protected void release<T>(ushort key, Callback<T> callback)
    {
        notify.release<T>(key, callback);
    }

    protected void release<T, U>(ushort key, Callback<T, U> callback)
    {
        notify.release<T, U>(key, callback);
    }

    protected void release<T, U, W>(ushort key, Callback<T, U, W> callback)
    {
        notify.release<T, U, W>(key, callback);
    }

    protected void release(ushort key)
    {
        notify.release(key);
    }

    protected void releaseFun<T>(ushort key, Function<T> callback)
    {
        notify.releaseFun<T>(key, callback);
    }

    protected void broadcast(ushort key)
    {
        notify.broadcast(key);
    }

    protected void broadcast<T>(ushort key, T arg1)
    {
        notify.broadcast<T>(key, arg1);
    }

    protected void broadcast<T, U>(ushort key, T arg1, U arg2)
    {
        notify.broadcast<T, U>(key, arg1, arg2);
    }

    protected void broadcast<T, U, W>(ushort key, T arg1, U arg2, W arg3)
    {
        notify.broadcast<T, U, W>(key, arg1, arg2, arg3);
    }

    protected T broadcastFun<T>(ushort key)
    {
        return notify.broadcastFun<T>(key);
    }

    public void CleanUp()
    {
        notify.CleanUp();
    }

    #endregion

    #region 事件

    /// <summary>
    /// Awake does not set mInst. It destroys an older cached instance, whose OnDestroy clears its
    /// listeners and resets mInst so the next lookup can find this one.
    /// </summary>
    protected void Awake()
    {
        if (mInst != null && mInst != this)
        {
            Destroy(mInst);
        }
    }

    protected void OnDestroy()
    {
        // Listeners are not carried over to another instance.
        CleanUp();
        mInst = null;
    }
}
#endregion
