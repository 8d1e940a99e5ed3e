using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Map event choice window. Each child EventItem is bound by its position, and that index is reused
/// as LastEvent and as the index into FightData events.
/// </summary>
public class WndEvent : BaseWndSingleton<WndEvent, WndEventMono>
{
    private EventItem[] events;

    protected Texture2D texture;

    public override void OnInit(WndEventMono _T2)
    {
        base.OnInit(_T2);

        // Items are collected once at init, so the grid's child order must match the saved event
        // order.
        events = mono.goGrid.GetComponentsInChildren<EventItem>();
        for (int i = 0; i < events.Length; i++)
        {
            events[i].SetClickEvent(ItemOnClick, events[i]);
            events[i].btnEnter.SetClickEvent(EventOnClick, i);
        }
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    public override void OnOpen()
    {
        base.OnOpen();

        FightSceneUI.Ins.console.RefreshChoice();

        for (int i = 0; i < events.Length; i++)
        {
            // Every item is refreshed from saved fight data on each open, so cards reflect the
            // current choices.
            events[i].SetData(BasePrefData<FightData>.Instance.GetEvent(i));
        }
    }

    private void ItemOnClick(object obj)
    {

    }

    public void Excute(int id, Action closeCallback)
    {
        FightData.GameEvent gameEvent = new FightData.GameEvent() { Id = id };
        OpenDetail(gameEvent, id, closeCallback);
    }

    private void OpenDetail(FightData.GameEvent gameEvent, int id, Action closeCallback)
    {
        foreach (var eventDetail in mono.eventDetails)
        {
            if (eventDetail == null)
                continue;
            // Only the first detail panel whose Contains matches the id opens; null slots in the
            // array are skipped.
            if (eventDetail.Contains(id))
            {
                if (eventDetail is Ed_Normal)
                    (eventDetail as Ed_Normal).Open(gameEvent, closeCallback);
                else
                    eventDetail.Open(gameEvent, closeCallback);
                break;
            }
        }
    }

    private void EventOnClick(object pos)
    {
        for (int i = 0; i < events.Length; i++)
        {
            // Input is disabled on all cards so a second click cannot start another event before
            // the transition ends; nothing shown here turns it back on.
            events[i].imgBackgroud.raycastTarget = false;
        }
        LastEvent = (int)pos;
        var data = BasePrefData<FightData>.Instance.GetEvent(LastEvent);
        var eventId = BasePrefData<FightData>.Instance.Events[LastEvent].Id;
        switch (eventId)
        {
            // Event id 1 enters a level directly instead of opening a detail panel.
            case 1:
                FightSceneUI.Ins.console.RefreshChoice(true);
                FightSceneUI.Ins.EnterLevel(false, false, true);
                break;
            default:
                OpenDetail(data, eventId, null);
                break;
        }
    }

    public void Transition(Action action = null)
    {
        // Coroutines need an active host, so when the window is hidden neither the transition nor
        // the action runs.
        if (mono.gameObject.activeSelf)
            mono.StartCoroutine(Transition(events[LastEvent], action));
    }
    
    /// <summary>溶解转场动画</summary>
    private IEnumerator Transition(EventItem item, Action action)
    {
        // The capture texture is created once from the first item's rect size and reused, so every
        // card must have the same size.
        if (texture == null)
        {
            RectTransform rectTrans = item.imgBackgroud.rectTransform;
            int width = (int)rectTrans.rect.width;
            int height = (int)rectTrans.rect.height;
            texture = new Texture2D(width, height, TextureFormat.ARGB32, false, false);
        }

        // Turns the card's anchored position, relative to screen centre, into a bottom-left screen
        // pixel origin for ReadPixels.
        Vector2 point = item.imgBackgroud.rectTransform.anchoredPosition - new Vector2(texture.width * 0.5f, texture.height * 0.5f) + new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);

        // ReadPixels needs the frame to be fully rendered, so the capture waits for end of frame.
        yield return new WaitForEndOfFrame();
        texture.ReadPixels(new Rect(point.x, point.y, texture.width, texture.height), 0, 0);
        texture.Apply();

        item.PlayDissolve(Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero));

        // Close and the callback wait for the dissolve effect's duration, so the next screen
        // appears only after the effect finishes.
        yield return new WaitForSeconds(item.dissolve.effectPlayer.duration);

        OnClose();
        action?.Invoke();
    }

    public int LastEvent { get; private set; }

}
