using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host that picks a random map event and shows the matching panel. It locks map input while open.
/// </summary>
public class MapEventPanel : MonoBehaviour
{
    public EventBase[] EventPanels;

    private EventBase curEventPanel;
    private int eventId;
    private Action completeCallback;

    public void Init()
    {
    }

    public void OnOpen(Action completeCallback)
    {
        GameControl.Instance.BanMapOperating = true;
        this.completeCallback = completeCallback;
        // Map input is locked before the lookup. If no data is found, the method returns with
        // input still locked and the panel visible.
        eventId = BaseRefDataSingleton<RefMapEventList, MapEventData>.Instance.Random(99999, true);
        gameObject.SetActive(true);
        
        var dt =BaseRefDataSingleton<RefMapEventList, MapEventData>.Instance.Get(eventId);
        if (dt==null)
        {
            return;
        }
        for (int i = 0, length = EventPanels.Length; i < length; i++)
        {
            EventPanels[i].gameObject.SetActive(false);
        }

        // The event Type is 1-based and indexes EventPanels. It must stay between 1 and
        // EventPanels.Length.
        curEventPanel = EventPanels[dt.Type - 1];
        curEventPanel.Init(this, dt);
    }

    /// <summary>
    /// Unlocks map input, then runs the callback passed to OnOpen.
    /// </summary>
    public virtual void Close()
    {
        GameControl.Instance.BanMapOperating = false;
        gameObject.SetActive(false);
        if (completeCallback != null)
        {
            completeCallback.Invoke();
        }
    }

    public void Refresh()
    {
        curEventPanel.Refresh();
    }
}
