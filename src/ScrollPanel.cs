using DG.Tweening;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class ScrollPanelItem
{
    public int order;
    public int TitleId;
    public Sprite IconSelected;
    public BaseMono WndMono;
    public GameObject WndMonoRoot;
    public Color colorRedDot;
    public string ParamKey;
    public ScrollRepeater Repeater { get; private set; }

    public void BindScrollRepeater(ScrollRepeater repeater)
    {
        Repeater = repeater;
    }

    public void ResetScrollPos()
    {
        if (Repeater && Repeater.Emitter)
        {
            Repeater.Emitter.horizontalNormalizedPosition = 0;
            Repeater.Emitter.verticalNormalizedPosition = 1;
        }
    }

    public int OpenLevel
    {
        get
        {
            return GlobalSetting.Instance.GetFuncLimit(ParamKey);
        }
    }

    public bool IsLock
    {
        get
        {
            // A page is locked while the player's level is below the configured open level for
            // ParamKey.
            return FuncIsLock() || OpenLevel > BasePrefData<PlayerData>.Instance.Level;
        }
    }

    private bool FuncIsLock()
    {
        return false;
    }

    public string LockTip
    {
        get
        {
            return BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2173, OpenLevel);
        }
    }
}

/// <summary>
/// Main-screen pager: builds the tab buttons and pages from ItemData and keeps the scrollbar in
/// step with the current page.
/// </summary>
public class ScrollPanel : MonoBehaviour
{
    public static ScrollPanel instance;
    public ScrollViewOptimizer_H SVO_H;
    public ScrollRect scrollRect;
    public ScrollListener listener;
    public GridLayoutGroup gridPanel;
    [Space]
    public RectTransform rectBottom;
    public Scrollbar scrollbar;
    [Space]
    public Sprite imgLock;

    public List<ScrollPanelItem> ItemData;
    public Transform tranItemGrid;
    public GameObject goItem;
    private const float MOVE_SPEED = 1;
    private const float SMOOTH_TIME = 0.2f;
    private float mTargetValue;
    private float mMoveSpeed;
    private bool mNeedMove;
    public List<ScrollButton> lstBtn;
    private CanvasScaler canvasScaler;
    private RectTransform rectTransform;

    public RectTransform RectTransform
    {
        get
        {
            if (rectTransform == null)
            {
                rectTransform = transform as RectTransform;
            }
            return rectTransform;
        }
    }

    void OnLevelUp(int lv)
    {
        for (int i = 0; i < lstBtn.Count; i++)
        {
            lstBtn[i].RefreshUnlock();
        }
    }

    public void Init()
    {
        SVO_H.Init(MgrMainUI.Ins.transform.parent);

        instance = this;

        ///~~~~~~~~~~初始化主界面滑动层级~~~~~~~~~~~~~
        lstBtn = new List<ScrollButton>();
        //组装item序号
        ItemData.Sort((x, y) => x.order.CompareTo(y.order));
        for (int i = 0; i < ItemData.Count; i++)
        {
            ScrollPanelItem data = ItemData[i];
            #region 初始化item并绑定WndManageMono脚本

            // Entries without a title or a window are skipped and get no button.
            if (data.TitleId == 0 || data.WndMono == null)
                continue;
            GameObject go = goItem;

            // The first button reuses the goItem template itself; later ones are clones of it.
            if (this.lstBtn.Count > 0)
            {
                go = Instantiate(goItem);
                go.transform.SetParent(this.tranItemGrid, false);
                GuideFlag.AddGuideFlag(go.gameObject, GuideUIFlag.MainSubUI, ItemData[i].order);
            }
            ScrollButton btn = go.GetComponent<ScrollButton>();

            if (btn)
            {
                btn.Init(data);
                if (data.WndMono == null)
                {
                    GameObject goEmpty = new GameObject("Empty");
                    goEmpty.AddComponent<LayoutElement>();
                    goEmpty.transform.SetParent(this.gridPanel.transform, false);
                }
                else
                {
                    data.WndMono.transform.SetParent(this.gridPanel.transform,false);
                }
                go.transform.SetSiblingIndex(data.order);
                data.WndMono.transform.SetSiblingIndex(data.order);
                this.lstBtn.Add(btn);
            }

            #endregion

            SVO_H.AddItem(ItemData[i].WndMono.gameObject, ItemData[i].WndMonoRoot);
        }

        // The handle covers two slots out of count+1; with 4 buttons the size is 0.4.
        scrollbar.size = 1f / (lstBtn.Count + 1) * 2;

        listener = scrollRect.gameObject.AddComponent<ScrollListener>();
        // The page width is cell plus spacing, so the listener's X offsets line up with the grid.
        listener.Init(gridPanel.cellSize.x+gridPanel.spacing.x, scrollRect.content, lstBtn.Count);
        listener.DragMinValue = 40;

        listener.OnPageChange += OnPageChange;
        listener.OnPageValidate += OnPageValidate;
        // Opens on the middle page: 5 buttons give index 2, 4 buttons give index 2.
        int index = Mathf.FloorToInt(lstBtn.Count / 2f);

        listener.ResetIndex(index);
        // Maps the index onto 0..1; with 5 buttons index 2 gives 0.5. A single button divides by
        // zero.
        scrollbar.value = 1f / (lstBtn.Count - 1) * index;
        scrollRect.onValueChanged.AddListener(onScrollValueChanged);

        for (int i = 0; i < this.lstBtn.Count; i++)
        {
            // Each button is cell width over count+1 wide, leaving room for the selected one to be
            // wider.
            this.lstBtn[i].SetDefault((gridPanel.cellSize.x) / (this.lstBtn.Count + 1), i == index);
            this.lstBtn[i].SetClickEvent(this.OnButtonClick, i);
        }
    }

    public void SetActive()
    {
        for (int i = 0; i < this.lstBtn.Count; i++)
        {
            if (this.lstBtn[i].selected)
            {
                this.lstBtn[i].SetText();
            }
            if (this.lstBtn[i].Data.WndMono != null)
                this.lstBtn[i].Data.WndMono.OpenAsMdiWnd();
        }
    }

    private void SetCanvas(GameObject go)
    {
        Canvas canvas = go.GetComponent<Canvas>();
        if (canvas == null)
        {
            canvas = go.AddComponent<Canvas>();
        }
        canvas.overrideSorting = true;
        canvas.sortingOrder = 100;
        if (go.GetComponent<GraphicRaycaster>() == null)
        {
            go.AddComponent<GraphicRaycaster>();
        }
    }

    private void onScrollValueChanged(Vector2 v2)
    {
        scrollbar.value = v2.x;
    }

    public void OnButtonClick(int value)
    {
        // Update then eases the scrollbar toward this value while the listener slides the content.
        mTargetValue = 1f / (lstBtn.Count - 1) * value;
        mNeedMove = true;
        listener.SetCurIndex(value);
    }

    /// <summary>
    /// 页面切换回调
    /// </summary>
    /// <param name="index"></param>
    private void OnPageChange(int index)
    {
        for (int i = 0; i < lstBtn.Count; i++)
        {

            if (i == index)
            {
                lstBtn[i].Selected(true);
                lstBtn[i].Data.ResetScrollPos();
                lstBtn[i].Data.WndMono.OnMdiSelected(true);
            }
            else
            {
                lstBtn[i].Selected(false);

                lstBtn[i].Data.WndMono.OnMdiSelected(false);

            }
        }
    }

    private bool OnPageValidate(int index)
    {
        // Plugs the lock check into the listener, so swipes skip locked pages.
        return !lstBtn[index].IsLock;
    }

    private void OnMoveEnd(int index)
    {
        
    }

    void Update()
    {
        if (mNeedMove)
        {
            // Within 0.01 it snaps exactly and stops, otherwise SmoothDamp would keep approaching
            // the target without ever reaching it.
            if (Mathf.Abs(scrollbar.value - mTargetValue) < 0.01f)
            {
                scrollbar.value = mTargetValue;
                mNeedMove = false;
                return;
            }
            scrollbar.value = Mathf.SmoothDamp(scrollbar.value, mTargetValue, ref mMoveSpeed, SMOOTH_TIME);
        }
    }

    /// <summary>
    /// 返回指定按钮的Transform
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public Transform GetBtnTransform(string key)
    {
        foreach (var item in lstBtn)
        {
            if (item == null)
                continue;
            if (item.Data == null)
                continue;
            // The key match ignores case; a page with no ParamKey never matches.
            if (item.Data.ParamKey != null && item.Data.ParamKey.ToLower().Equals(key.ToLower()))
                return item.transform;
        }
        return null;
    }

    public void SendBtnClick(string key)
    {
        for (int i = 0; i < lstBtn.Count; i++)
        {
            var item = lstBtn[i];
            if (item == null)
                continue;
            if (item.Data == null)
                continue;
            if (item.Data.ParamKey != null && item.Data.ParamKey.ToLower().Equals(key.ToLower()))
            {
                OnButtonClick(i);
                break;
            }
        }
    }

    protected void OnRectTransformDimensionsChange()
    {
        if (listener != null)
        {
            // Page width now comes from this panel's own rect, which differs from the cellSize
            // used in Init.
            listener.SetItemWidth(RectTransform.rect.size.x + gridPanel.spacing.x);
        }
        CheckResolution();
    }

    void CheckResolution()
    {
        if(canvasScaler == null)
        {
            // Assumes the CanvasScaler sits two levels up.
            canvasScaler = transform.parent.parent.GetComponent<CanvasScaler>();
        }
        var floatY = UIAdapt.GetOffsetHeight();
        // Bottom bar is 200 plus the safe-area bottom inset; the pages are lifted by the same
        // inset.
        rectBottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 200 + floatY);
        (scrollRect.transform as RectTransform).offsetMin = new Vector2(0, floatY);
        gridPanel.cellSize = RectTransform.rect.size - new Vector2(0, rectBottom.rect.height);
        // Tablet-shaped screens match height and tall phones match width.
        canvasScaler.matchWidthOrHeight = UIAdapt.isPad() ? 1 :0;


        if (lstBtn == null) return;
        for (int i = 0; i < lstBtn.Count; i++)
        {
            lstBtn[i].SetWidth((gridPanel.cellSize.x) / (lstBtn.Count + 1), floatY * 0.5f);
        }
    }

    public void Start()
    {
        Messenger<int>.AddListener("LEVEL_UP_OVER", OnLevelUp);
    }
    
    public void OnDestroy()
    {
        Messenger<int>.RemoveListener("LEVEL_UP_OVER", OnLevelUp);
    }
}
