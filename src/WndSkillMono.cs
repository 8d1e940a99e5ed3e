using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class WndSkillMono : BaseMono, IPointerUpHandler, IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public GameObject Root;
    public ScrollRect scrollRect;
    public TextMeshProUGUI txtTitle;

    [Space]
    public Transform skillsGrid_Current;

    [Space]
    public TextMeshProUGUI txtTitle_Active;
    public GameObject btnSort;
    public TextMeshProUGUI txtSort;
    public Transform skillsGrid_Active;

    [Space]
    public TextMeshProUGUI txtTitle_Deactive;
    public Transform skillsGrid_Deactive;

    [Space]
    public Transform skillSelection;
    public WndItemSkill skillItemSelection;
    public GameObject btnDetail;
    public TextMeshProUGUI txtDetail;
    public GameObject btnUse;
    public TextMeshProUGUI txtUse;

    [Space]
    public Transform skillSelected;
    public TextMeshProUGUI txtTitle_Selected;
    public WndItemSkill skillItemSelected;

    Graphic viewport;
    Graphic itemSelected;
    ScrollRepeater scrollRepeater;

    /// <summary>
    /// Collected when the window opens. SetSelected relies on this being filled first.
    /// </summary>
    public WndItemSlot[] itemSlots { get; private set; }
    public override void OpenAsMdiWnd()
    {
        // Slots, graphics and the scroll repeater must be ready before OnOpen fills the slots.
        itemSlots = skillsGrid_Current.GetComponentsInChildren<WndItemSlot>();
        viewport = scrollRect.viewport.GetComponent<Graphic>();
        itemSelected = skillItemSelected.GetComponent<Graphic>();
        scrollRepeater = ScrollRepeater.RegistOnDrag(this, scrollRect);
        BaseWndSingleton<WndSkill, WndSkillMono>.Instance.OnOpen();
    }

    public override void OnMdiSelected(bool value)
    {
        base.OnMdiSelected(value);
        // Leaving this tab ends any pending placement.
        if (!value)
        {
            SetSelected(false);
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
    }

    bool isDrag;
    /// <summary>
    /// A press on empty space cancels the selection, but not at the end of a scroll drag.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (isDrag)
        {
            return;
        }
        SetSelected(false);
        BaseWndSingleton<WndSkill, WndSkillMono>.Instance.CancelSelected();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDrag = true;
        scrollRepeater.OnBeginDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
        scrollRepeater.OnEndDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {

        scrollRepeater.OnDrag(eventData);
    }


    public void SetSelected(bool value)
    {
        // The selection popup is hidden in both modes. In placement mode the grids and scrolling
        // are turned off and only the chosen item takes raycasts, so it can be dragged onto the
        // shaking slots.
        skillSelection.SetVisible(false);
        skillSelected.SetVisible(value);
        scrollRect.vertical = !value;
        viewport.raycastTarget = !value;
        itemSelected.raycastTarget = value;

        txtTitle_Active.transform.parent.SetVisible(!value);
        skillsGrid_Active.SetVisible(!value);
        txtTitle_Deactive.transform.parent.SetVisible(!value);
        skillsGrid_Deactive.SetVisible(!value);

        for (int i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].Shake(value);
        }
    }
}
