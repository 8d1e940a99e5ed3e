using DG.Tweening;
using SuperScrollView;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Pre-battle deployment screen. Units are dragged between the scrolling bag, the battlefield and
/// the remove area.
/// </summary>
public class PreBattlePanel : MonoBehaviour
{
    private List<FightUnit> units = new List<FightUnit>();


    private bool inited = false;
    public void Init()
    {
        // Init adds EventTrigger and handler components, so a second run would stack duplicate
        // listeners.
        if (inited)
            return;
        inited = true;
        curbagItem.click.transform.GetComponent<Image>().raycastTarget = false;
        goRemoveTip.SetVisible(false);
        AddEventTrigger();
        BagItem_AddEventTrigger();
        curbagItem.SetVisible(false);
        btnStartBattle.SetClickEvent(Invoke_StartBattle);
        CommonFunction.SetTxt(txtStartBattle, 1023);
    }

    // 打开战前驻扎
    public void OnOpen()
    {
        Init();
        gameObject.SetActive(true);
        RefreshBag();
        if (GameConfig.Instance.战斗测试工具)
            WndUtil.OpenWnd("WndFightTest", transform);
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    public GameObject goRemove;
    public GameObject goRemoveTip;
    public CardItemMonster2 removeItem;

    void AddEventTrigger()
    {
        EventTrigger eventTrigger = goRemove.AddComponent<EventTrigger>();

        EventTrigger.Entry entry_PointerEnter = new EventTrigger.Entry();
        entry_PointerEnter.eventID = EventTriggerType.PointerEnter;
        entry_PointerEnter.callback.AddListener(OnPointerEnter);
        eventTrigger.triggers.Add(entry_PointerEnter);

        EventTrigger.Entry entry_PointerExit = new EventTrigger.Entry();
        entry_PointerExit.eventID = EventTriggerType.PointerExit;
        entry_PointerExit.callback.AddListener(OnPointerExit);
        eventTrigger.triggers.Add(entry_PointerExit);
    }

    bool MouseInRemoveArea;

    public void OnPointerEnter(BaseEventData eventData)
    {
        var group = ((GameMode_GridBattle)GameMode_Base.Ins).currentGroup;
        if (group == null)
            return;

        var posIndex = group.belongPlace.groupID;
        FightUnit unit;
        // A negative groupID marks a unit dragged out of the bag, and its absolute value is the
        // bag unit's UId. A positive groupID is a battlefield position.
        if (posIndex < 0)
        {
            posIndex = Mathf.Abs(posIndex);
            unit = units.Find(i => i.UId == posIndex);
        }
        else
        {
            unit = BasePrefData<FightData>.Instance.Units.Find(i => i.Pos == posIndex);
        }

        if (unit == null)
            return;

        removeItem.SetData(unit, null, null, null, 0.7f);
        goRemoveTip.SetActive(true);
        group.SetUnitVisable(false);
        MouseInRemoveArea = true;
    }

    public void OnPointerExit(BaseEventData eventData)
    {
        if (MouseInRemoveArea)
        {
            goRemoveTip.SetActive(false);
            MouseInRemoveArea = false;
            ((GameMode_GridBattle)GameMode_Base.Ins).currentGroup?.SetUnitVisable(true);
        }
    }

    // 拖拽角色至此请求处理
    public bool MouseUpOnRemoveArea()
    {
        // The enter flag is checked first. The raycast below covers a release that happens without
        // a prior PointerEnter.
        if (MouseInRemoveArea)
            return true;
        EventSystem eventSystem = EventSystem.current;
        PointerEventData pointerEventData = new PointerEventData(eventSystem);
        //将点击位置的屏幕坐标赋值给点击事件  
        pointerEventData.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        //向点击处发射射线  
        eventSystem.RaycastAll(pointerEventData, results);
        foreach (var item in results)
            if (item.gameObject == goRemove)
                return true;
        return false;
    }

    public RectTransform rectBottom;
    // 背包滚动
    public LoopGridView gridViewBag;
    public CardItemMonster2 curbagItem;
    bool hasDrag;

    float heightBottom = 0;

    protected void OnRectTransformDimensionsChange()
    {
        // The design height is captured once, so repeated dimension changes add the safe-area
        // offset to the original height and do not keep growing it.
        if (heightBottom == 0)
        {
            heightBottom = rectBottom.rect.height;
        }
        rectBottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, heightBottom + Screen.safeArea.y);
    }

    public void RefreshBag()
    {
        units = GetBagMonsterUnit();
        gridViewBag.InitGridView(units.Count, OnGetItemByRowColumn_Bag);
        gridViewBag.RefreshAllShownItem();
        RecruitPanel.Instance.BottomExtPanel.RefreshItems();
        PreBattlePanelBottom.SetActive(units.Count > 0);
    }

    LoopGridViewItem OnGetItemByRowColumn_Bag(LoopGridView gridView, int itemIndex, int row, int column)
    {
        LoopGridViewItem item = gridView.NewListViewItem(gridView.ItemPrefabDataList[0].mItemPrefab.name);
        item.name = itemIndex.ToString();
        var itemScript = item.GetComponent<CardItemMonster2>();
        itemScript.SetData(units[itemIndex], BagItemOnClick, itemScript, null, 0.7f);
        itemScript.Offset.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        itemScript.AddItemUIHandler();
        ItemUIHandler handler = item.GetComponent<ItemUIHandler>();
        if (item.IsInitHandlerCalled == false)
        {
            item.IsInitHandlerCalled = true;
            handler.EventOnBeginDrag = BagItem_OnBeginDrag;
            handler.EventOnDrag = BagPanel_OnDrag;
            handler.EventOnEndDrag = BagPanel_OnEndDrag;
        }

        return item;
    }

    bool hasScroll;

    CardItemMonster2 selectBagItem;

    void BagItemOnClick(object obj)
    {
        // A click that ends a drag or scroll is swallowed and clears both flags, so it does not
        // also deploy the unit.
        if (hasDrag || hasScroll)
        {
            hasDrag = false;
            hasScroll = false;
            return;
        }

        var card = obj as CardItemMonster2;
        // Tapping a bag card deploys it through FightSceneUI with the fixed group argument 2301,
        // then rebuilds the bag list.
        FightSceneUI.Ins.AddUnit(card.Unit, 2301, true);
        RefreshBag();
    }

    void BagItemOnClick(GameObject obj)
    {
        if (hasDrag || hasScroll)
        {
            hasDrag = false;
            hasScroll = false;
            return;
        }

        var card = obj.GetComponent<CardItemMonster2>();
        FightSceneUI.Ins.AddUnit(card.Unit, 2301, true);
        RefreshBag();
    }

    void BagItem_AddEventTrigger()
    {
        rectBottom.gameObject.AddComponent<NoDrawingRayCast>();
        var handler = rectBottom.gameObject.AddComponent<BagScroll_EventHandler>();
        handler.EventOnBeginDrag = BagPanel_OnBeginDrag;
        handler.EventOnDrag = BagPanel_OnDrag;
        handler.EventOnEndDrag = BagPanel_OnEndDrag;
        handler.EventOnEnter = BagPanel_OnPointerEnter;
        handler.EventOnExit = BagPanel_OnPointerExit;
    }

    void BagPanel_OnBeginDrag(BaseEventData eventData)
    {
        hasScroll = true;
        // Drag events on the bottom panel are forwarded to the scroll rect by hand, because the
        // added handler consumes them.
        gridViewBag.ScrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    void BagPanel_OnDrag(BaseEventData eventData)
    {
        if (mouseInBagPanel)
        {
            gridViewBag.ScrollRect.OnDrag(eventData as PointerEventData);
        }
    }

    void BagPanel_OnEndDrag(BaseEventData eventData)
    {
        gridViewBag.ScrollRect.OnEndDrag(eventData as PointerEventData);
        selectBagItem?.Root.SetActive(true);
        selectBagItem = null;
    }

    void BagItem_OnBeginDrag(GameObject obj, BaseEventData eventData)
    {
        var card = obj.GetComponent<CardItemMonster2>();
        hasScroll = true;
        selectBagItem = card;
        gridViewBag.ScrollRect.OnBeginDrag(eventData as PointerEventData);
    }

    bool mouseInBagPanel;
    public void BagPanel_OnPointerEnter(BaseEventData eventData)
    {
        mouseInBagPanel = true;
        var dragGroup = ((GameMode_GridBattle)GameMode_Base.Ins).currentGroup;
        if (dragGroup != null)
        {
            // Dragging a bag unit back into the bag cancels the drag and shows its card again.
            // hasDrag blocks the following click.
            if (dragGroup.belongPlace.groupID < 0)
            {
                hasDrag = true;
                selectBagItem.Root.SetActive(true);
                ((GameMode_GridBattle)GameMode_Base.Ins).CancelCurrentGroup();
                return;
            }

            dragGroup.SetUnitVisable(false);

            var posIndex = dragGroup.belongPlace.groupID;
            var unit = BasePrefData<FightData>.Instance.Units.Find(i => i.Pos == posIndex);
            if (unit == null)
                return;

            curbagItem.SetData(unit, null, null, null, 0.7f);
            curbagItem.SetVisible(true);
            // Set up once: the card is centred on its pivot and stops blocking raycasts, so it can
            // follow the mouse in Update.
            if (curItem == null)
            {
                curItem = curbagItem.transform as RectTransform;
                curItem.anchorMin = curItem.anchorMax = curItem.pivot = Vector2.one * 0.5f;
                curbagItem.GetComponent<NoDrawingRayCast>().enabled = false;
            }
        }
    }

    public void BagPanel_OnPointerExit(BaseEventData eventData)
    {
        // Leaving the bag while holding a bag card turns the card into a battlefield unit group
        // and hides the card in the list.
        if (selectBagItem)
        {
            mouseInBagPanel = false;
            selectBagItem.Root.SetActive(false);
            ((GameMode_GridBattle)GameMode_Base.Ins).CreateBagUnitGroup(selectBagItem.Unit);
            return;
        }

        if (mouseInBagPanel)
        {
            mouseInBagPanel = false;
            curbagItem.SetVisible(false);
            ((GameMode_GridBattle)GameMode_Base.Ins).currentGroup?.SetUnitVisable(true);
        }
    }

    public bool MouseUpOnBagArea(ref int replaceUid)
    {
        EventSystem eventSystem = EventSystem.current;
        PointerEventData pointerEventData = new PointerEventData(eventSystem);
        pointerEventData.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        eventSystem.RaycastAll(pointerEventData, results);
        foreach (var item in results)
        {
            // A release on the bag background returns uid 0, meaning no swap. A release on a card
            // returns that card's UId as the swap target.
            if (item.gameObject == rectBottom.gameObject)
            {
                curbagItem.SetVisible(false);
                ((GameMode_GridBattle)GameMode_Base.Ins).currentGroup?.SetUnitVisable(true);
                replaceUid = 0;
                return true;  // 背包的区域，直接返回
            }

            CardItemMonster2 card = item.gameObject.GetComponent<CardItemMonster2>();
            if (card != null)
            {
                replaceUid = card.Unit.UId;
                curbagItem.SetVisible(false);
                ((GameMode_GridBattle)GameMode_Base.Ins).currentGroup?.SetUnitVisable(true);
                return true;
            }
        }
        return false;

    }

    public void MouseUpOnInvalidArea(int uid)
    {
        if (selectBagItem?.Unit.UId == uid)
        {
            BagPanel_OnEndDrag(null);
        }
    }
    RectTransform curItem;

    void Update()
    {
        if (curItem && curItem.gameObject.activeSelf)
        {
            curItem.anchoredPosition = FightSceneUI.Ins.GetMousePos();
        }
    }

    public GameObject btnStartBattle;
    public GameObject PreBattlePanelBottom;
    public TextMeshProUGUI txtStartBattle;
    public void Invoke_StartBattle()
    {
        // Starting is blocked until guide 401 is passed, and it needs at least one deployed unit.
        if (!GuideManager.Instance.PassedLargeGuide(401)) return;
        if (BasePrefData<FightData>.Instance.Units.Count == 0)
        {
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(2224);
            return;
        }

        OnClose();
        FightSceneUI.Ins.StartBattle();
    }

    public List<FightUnit> GetBagMonsterUnit()
    {
        List<FightUnit> list = new List<FightUnit>();
        var source = BasePrefData<FightData>.Instance.UnitBag;
        for (int i = 0; i < source.Count; i++)
        {
            if (source[i].CardType == CardType.Monster)
            {
                list.Add(source[i]);
            }
        }
        return list;
    }
}
