using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base for the event panels. Subclasses call base.Init and base.Close before their own work.
/// </summary>
public class EventBase : MonoBehaviour
{
    public GameObject objEvent;
    public TextMeshProUGUI TitleTxt;
    public Image EventImg;
    public TextMeshProUGUI DescTxt;

    protected MapEventPanel _wndEvent;

    public virtual void Init(MapEventPanel wndEvent, MapEventData dt)
    {
        TitleTxt.text = dt.GetTitle();
        DescTxt.text = dt.GetDesc();
        CommonFunction.SetIcon(EventImg, dt.IconName);
        // The sprite is assigned directly after SetIcon, so the MapEvent texture is what ends up
        // shown.
        EventImg.sprite = Loader.Get<Sprite>("Texture/MapEvent/" + dt.IconName);
        _wndEvent = wndEvent;
        objEvent.SetActive(true);
        gameObject.SetActive(true);
    }

    public virtual void Refresh()
    {
    }

    public virtual void Close()
    {
        objEvent.SetActive(false);
        gameObject.SetActive(false);
    }

    public virtual void AutoSelect()
    {
    }
}
