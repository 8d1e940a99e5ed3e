/*
 * Forwards pointer down, up and click events from an overlay to every other object under the
 * pointer, so elements beneath the overlay still react. PassEvent raycasts through all raycasters
 * and runs the given handler on each hit except the object that received the event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
public class UI_Penetrate : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    public Action myAction;
    bool inDrag = false;
    public void OnPointerDown(PointerEventData eventData)
    {

        PassEvent<IPointerDownHandler>(eventData, ExecuteEvents.pointerDownHandler);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PassEvent<IPointerUpHandler>(eventData, ExecuteEvents.pointerUpHandler);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerClickHandler);
    }


    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
        where T : IEventSystemHandler
    {

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(data, results);
        GameObject current = data.pointerCurrentRaycast.gameObject;
        for (int i = 0; i < results.Count; i++)
        {
            // Skips the object that received the event so it does not handle the same event again.
            if (current != results[i].gameObject)
            {
                ExecuteEvents.Execute<T>(results[i].gameObject, data, function);
            }
        }
    }

    void SetImageColor(float i)
    {
        GetComponent<Image>().color = new Color(255, 255, 255, i);
    }
}
