/*
 * Drives one tab of the season-pass bar. Init binds the tab to a ScrollPanelItem, sets its icon,
 * title, red dot and lock state, and subscribes to messenger events. The selected tab is twice as
 * wide and its icon is raised; Selected animates both with DOTween. A click runs the SetClickEvent
 * callback, or, when the tab is locked, shakes the icon and shows the lock hint. Red-dot events
 * show or hide a bobbing badge, and unlock events re-check the lock and remove the overlay.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ScrollButton : MonoBehaviour
{
    public const float SmoothTime = 0.2f;
    public const float MoveLocalY = 70f;
    /// <summary>
    /// 标题
    /// </summary>
    public TextMeshProUGUI txtTitle;
    /// <summary>
    /// 图标
    /// </summary>
    public Image imgIcon;
    /// <summary>
    /// 按钮所在Rect
    /// </summary>
    RectTransform m_rectTran;
    /// <summary>
    /// Id
    /// </summary>
    int m_Id;
    /// <summary>
    /// click event
    /// </summary>
    Action<int> m_cb;
    /// <summary>
    /// param
    /// </summary>
    int m_param;
    /// <summary>
    /// # red dot # ##
    /// </summary>
    public GameObject goRedDot;
    public Image imgRedDot;
    public TextMeshProUGUI txtRedDot;
    /// <summary>
    /// red dot string
    /// </summary>
    string m_strRedDot;
    public bool IsLock { get; private set; }
    GameObject m_lockMask;
    public ScrollPanelItem Data { get; private set; }
    /// <summary>
    /// 添加监听
    /// </summary>
    public void AddListener()
    {
        // The addListenered flag stops repeated calls from registering the handlers twice;
        // RemoveListener clears it.
        if (addListenered) return;
        addListenered = true;
        if (!string.IsNullOrEmpty(m_strRedDot)) Messenger<string>.AddListener(m_strRedDot, RefreshRedDot);
        Messenger.AddListener(MessengerEvent.RefreshLocalText, SetText);
        Messenger<string>.AddListener(MessengerEvent.UnlockScrollButton, RefreshUnlock);
    }
    /// <summary>
    /// 移除监听
    /// </summary>
    public void RemoveListener()
    {
        if (!addListenered) return;
        addListenered = false;
        if (!string.IsNullOrEmpty(m_strRedDot)) Messenger<string>.RemoveListener(m_strRedDot, RefreshRedDot);
        Messenger.RemoveListener(MessengerEvent.RefreshLocalText, SetText);
        Messenger<string>.RemoveListener(MessengerEvent.UnlockScrollButton, RefreshUnlock);
    }

    protected bool addListenered = false;

    /// <summary>
    /// Must run before SetDefault, SetWidth or Selected, because it sets the m_rectTran that they
    /// resize.
    /// </summary>
    public void Init(ScrollPanelItem data)
    {
        Data = data;
        m_rectTran = transform as RectTransform;
        CommonFunction.SetButtonClick(gameObject, (obj) => { OnClick(); });
        m_Id = data.TitleId;
        IsLock = data.IsLock;
        imgIcon.sprite = IsLock ? ScrollPanel.instance.imgLock : data.IconSelected;
        SetText();
        // The red-dot event name comes from ParamKey and must be set before AddListener
        // subscribes, at the end of Init.
        if (!string.IsNullOrEmpty(data.ParamKey)) m_strRedDot = MessengerEvent.RefreshRedDot(data.ParamKey);
        // Passing an empty string hides the badge until the first red-dot event arrives.
        RefreshRedDot(string.Empty);
        if (imgRedDot) imgRedDot.color = data.colorRedDot;
        if (IsLock && data.WndMono != null)
        {
            // A locked item gets a translucent black child on its window. The child is stretched
            // on both axes and sized to one grid cell plus spacing.
            m_lockMask = new GameObject("Lock");
            m_lockMask.transform.SetParent(data.WndMono.transform, false);
            var img = m_lockMask.AddComponent<Image>();
            img.color = new Color(0, 0, 0, 0.35f);
            img.rectTransform.anchorMin = Vector2.zero;
            img.rectTransform.anchorMax = Vector2.one;
            var glayout = ScrollPanel.instance.gridPanel;
            img.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, glayout.spacing.x + glayout.cellSize.x);
            img.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, glayout.spacing.y + glayout.cellSize.y);
        }

        AddListener();
    }
    /// <summary>
    /// 设置点击回调
    /// </summary>
    /// <param name="cb"></param>
    public void SetClickEvent(Action<int> cb, int value)
    {
        m_cb = cb;
        m_param = value;
    }

    float width;
    float height;
    public bool selected { get; private set; }
    /// <summary>
    /// height keeps the value SetWidth last stored; before SetWidth is called it is zero.
    /// </summary>
    public void SetDefault(float w, bool select = false)
    {
        width = w;
        selected = select;
        if(!IsLock)imgIcon.sprite = Data.IconSelected;
        // Selected tabs are doubled in width: w = 100 gives 200. Their icon is raised by
        // MoveLocalY plus height, for example 70 + 30 = 100.
        m_rectTran.sizeDelta = new Vector2(select ? w * 2 : w, m_rectTran.sizeDelta.y);
        imgIcon.transform.localPosition = select ? Vector3.up * (MoveLocalY+height) : Vector3.zero;
    }

    public void SetWidth(float w,float h)
    {
        width = w;
        height = h;
        m_rectTran.sizeDelta = new Vector2(selected ? w * 2 : w, m_rectTran.sizeDelta.y);
        imgIcon.transform.localPosition = selected ? Vector3.up * (MoveLocalY+height) : Vector3.zero;
    }
    public void Selected(bool value)
    {
        // Repeated calls with the same value start no tweens.
        if (selected == value) return;
        selected = value;
        SetText();
        if (!IsLock) imgIcon.sprite = Data.IconSelected;
        imgIcon.transform.DOLocalMove(selected ? Vector3.up * (MoveLocalY+height) : Vector3.zero, SmoothTime);
        DOTween.To(() => m_rectTran.sizeDelta, v => m_rectTran.sizeDelta = v, new Vector2(selected ? width * 2 : width, m_rectTran.sizeDelta.y), SmoothTime);
    }

    public void SetText()
    {
        // Only the selected tab shows its title, looked up by m_Id; other tabs get an empty
        // string.
        txtTitle.SetTxt(selected ? BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(m_Id) : string.Empty);
    }

    public void OnClick()
    {
        if (IsLock)
        {
            imgIcon.transform.DOShakePosition(0.5f, new Vector3(5,5,0));
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(Data.LockTip);
        }
        else if (m_cb != null) m_cb(m_param);
    }
    #region red points

    private void RefreshRedDot(string str)
    {
        // Locked buttons ignore red-dot events. A non-empty string becomes the badge text.
        if (IsLock) return;
        if (!string.IsNullOrEmpty(str))
        {
            imgRedDot.gameObject.SetActive(true);
            txtRedDot.text = str;
            PlayRedDotAni(true);
        }
        else
        {
            imgRedDot.gameObject.SetActive(false);
            imgRedDot.transform.DOKill(false);
            PlayRedDotAni(false);
        }
    }

    Tweener tweener;
    RectTransform target;
    private void PlayRedDotAni(bool value)
    {
        if (value)
        {
            // The looping tween is created only once. It moves the badge to (0, 10) and back over
            // one second per leg, forever; later calls only pause or resume it.
            if (tweener == null)
            {
                target = imgRedDot.transform as RectTransform;
                tweener = DOTween.To(() => target.anchoredPosition, x => target.anchoredPosition = x, new Vector2(0, 10), 1).SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                if (!tweener.IsPlaying()) tweener.Play();
            }
        }
        else
        {
            if (tweener != null) tweener.Pause();
        }
    }

    #endregion

    /// <summary>
    /// Unsubscribes from the messenger and kills the looping badge tween.
    /// </summary>
    void OnDestroy()
    {
        RemoveListener();
        if (tweener != null)
            tweener.Kill();
    }

    public void RefreshUnlock(string key = "")
    {
        // An empty key refreshes every button; otherwise ParamKey is matched case-insensitively.
        // The lock state is re-read from Data, and the overlay is destroyed once unlocked.
        if (Data != null)
            if (string.IsNullOrEmpty(key) || (Data.ParamKey != null && Data.ParamKey.ToLower() == key.ToLower()))
            {
                IsLock = Data.IsLock;
                imgIcon.sprite = IsLock ? ScrollPanel.instance.imgLock : Data.IconSelected;
                if (!IsLock && m_lockMask)
                {
                    Destroy(m_lockMask);
                }    
            }
    }
}
