/*
 * Window controller that owns one scene object and switches it on and off. OnInit must run first:
 * it binds the BaseMono and its GameObject and registers this controller back on it, and until
 * then the open calls only log a warning. OnOpen and OnClose add and remove listeners once per
 * open cycle, tracked by hasListener, and OnOpen may play a scale-in tween, while OnMidOpen and
 * OnMidClose only toggle visibility and isOpen.
 */
using System;
using DG.Tweening;
using UnityEngine;

public abstract class BaseWndSingleton<T1, T2> : BaseWnd where T2 : BaseMono
{
    static T1 instance;
    /// <summary>
    /// Created on first read with Activator.CreateInstance, which needs T1 to have a public
    /// parameterless constructor; the setter lets callers put in their own instance.
    /// </summary>
    public static T1 Instance
    {
        get
        {
            if (instance == null)
            {
                instance = Activator.CreateInstance<T1>();
            }
            return instance;
        }

        set
        {
            instance = value;
        }
    }

    public T2 mono;

    public bool isOpen = false;
    protected bool hasListener = false;

    public bool isAddUiStack = true;

    public bool IsShow { get { return wnd.activeSelf; } }
    public override void OnOpen()
    {
        if (wnd != null)
        {
            // A repeat OnOpen while already open skips activation, listener setup and the tween,
            // and isOpen stays true.
            if (!isOpen)
            {
                wnd.gameObject.SetActive(true);

                if (!hasListener)
                {
                    AddListener();
                    hasListener = true;
                }

                if (mono.isScaleOpen)
                {
                    // The window starts at 95% scale and springs to full size over half a second
                    // with an elastic ease.
                    wnd.transform.localScale = Vector3.one * 0.95f;
                    wnd.transform.DOScale(1, 0.5f).SetEase(Ease.OutElastic);
                }

            }

            isOpen = true;
        }
        else
        {
            Debug.LogWarning("未初始化" + instance.GetType());
        }
    }

    public override void OnMidOpen()
    {
        if (wnd != null)
        {
            wnd.gameObject.SetActive(true);
            isOpen = true;
        }
        else
        {
            Debug.LogWarning("未初始化" + instance.GetType());
        }
    }

    public override void OnClose()
    {
        if (wnd != null)
        {
            // Listeners are removed only if OnOpen added them, so closing a window that was never
            // opened calls no RemoveListener.
            if (hasListener)
            {
                RemoveListener();
                hasListener = false;
            }

            wnd.gameObject.SetActive(false);
            isOpen = false;
        }
    }

    public override void OnMidClose()
    {
        if (wnd != null)
        {
            wnd.gameObject.SetActive(false);
            isOpen = false;
        }
    }

    public virtual void OnInit(T2 _T2)
    {
        mono = _T2;
        wnd = _T2.gameObject;

        _T2.SetBaseWnd(this);

        isOpen = false;
    }

    /// <summary>
    /// This class is not a MonoBehaviour, so Unity never calls this; the owner must call it to drop
    /// the listeners of a window left open.
    /// </summary>
    public virtual void OnDestroy()
    {
        if (hasListener)
        {
            RemoveListener();
            hasListener = false;
        }
    }

    protected virtual void AddListener()
    {
    }

    protected virtual void RemoveListener()
    {
    }
}
