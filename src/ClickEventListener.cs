/*
 * Relays pointer clicks on a GameObject to one registered callback. Get returns the existing
 * component or adds one, and each RegistOnClick call replaces whatever was registered before.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Newtonsoft.Json;

public class ClickEventListener : MonoBehaviour, IPointerClickHandler
{
    Action onClick = null;
    Action<object> onClickWithParam = null;
    object param = null;

    public static ClickEventListener Get(GameObject go)
    {
        ClickEventListener listener = go.GetComponent<ClickEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<ClickEventListener>();
        }

        return listener;
    }

    public void RegistOnClick(Action<object> cb, object obj = null)
    {
        // Only one callback slot is live at a time, and in OnPointerClick a parameterized callback
        // takes precedence over a plain one.
        onClick = null;
        onClickWithParam = cb;
        param = obj;
    }

    public void RegistOnClick(Action cb)
    {
        // param keeps its old value, but it goes unused while onClickWithParam is null.
        onClick = cb;
        onClickWithParam = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClickWithParam != null)
        {
            onClickWithParam(param);
        }
        else if (onClick != null)
        {
            onClick();
        }
    }
}
