/*
 * Relays pointer clicks on a GameObject to a single callback. Get reuses an existing component or
 * adds one, and each RegistOnClick call overwrites the earlier registration.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Newtonsoft.Json;

public class ClickEventListener2 : MonoBehaviour, IPointerClickHandler
{
    Action onClick = null;
    Action<object> onClickWithParam = null;
    object param = null;

    public static ClickEventListener2 Get(GameObject go)
    {
        ClickEventListener2 listener = go.GetComponent<ClickEventListener2>();
        if (listener == null)
        {
            listener = go.AddComponent<ClickEventListener2>();
        }

        return listener;
    }

    public void RegistOnClick(Action<object> cb, object obj = null)
    {
        // Clearing the plain callback means only this one runs on click, with the given object as
        // its argument.
        onClick = null;
        onClickWithParam = cb;
        param = obj;
    }

    public void RegistOnClick(Action cb)
    {
        onClick = cb;
        onClickWithParam = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // With nothing registered, a click does nothing.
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
