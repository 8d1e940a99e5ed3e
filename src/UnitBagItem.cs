using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Bag tile that forwards drag and click events to listeners set from outside.
/// </summary>
public class UnitBagItem : RecruitItem, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    public NoDrawingRayCast rayCast;
    void Awake()
    {
        rayCast = gameObject.GetComponent<NoDrawingRayCast>();
    }
    public UnityAction<PointerEventData> EventOnDrag;
    public UnityAction<UnitBagItem, PointerEventData> EventOnBeginDrag;
    public UnityAction<PointerEventData> EventOnEndDrag;
    public UnityAction<UnitBagItem> EventOnClick;

    public void SetData(int id, int star)
    {
        // Builds a monster unit at the stored card level of that id, then shows the tile.
        SetData(new FightUnit(id, star, BasePrefData<CardData>.Instance.Get(id).Lv, CardType.Monster));
        gameObject.SetActive(true);
    }
    public void SetSelected(bool value)
    {
        model.SetVisible(!value);
    }
    public void OnDrag(PointerEventData eventData)
    {
        EventOnDrag?.Invoke(eventData);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        EventOnBeginDrag?.Invoke(this, eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        EventOnEndDrag?.Invoke(eventData);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        EventOnClick?.Invoke(this);
    }
}
