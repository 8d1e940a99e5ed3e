using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One event row. It remembers its description so the panel's tooltip can read it back on click.
/// </summary>
public class EventUIItem : MonoBehaviour
{
    public GameObject BtnClick;
    public Image ImgIcon;
    private System.Action<EventUIItem> clickCallback;
    public TextMeshProUGUI TxtDesc;
    public string Desc;

    private void Awake()
    {
        CommonFunction.SetButtonClick(BtnClick, Invoke_Click);
    }

    /// <summary>
    /// The click callback is replaced on every call, so a pooled item reused for a new event only
    /// reports to the latest owner.
    /// </summary>
    public void SetData(string desc, Sprite sprite, System.Action<EventUIItem> clickCallback)
    {
        Desc = desc;
        ImgIcon.sprite = sprite;
        if (TxtDesc != null)
        {
            TxtDesc.text = Desc;
        }
    
        this.clickCallback = clickCallback;
    }

    public void Invoke_Click(object obj)
    {
        if (clickCallback != null)
        {
            clickCallback(this);
        }
    }
}
