using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Bag tile variant that also shows whether the unit is deployed, its HP and a fire effect.
/// </summary>
public class UnitBagItem2 : RecruitItem, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler
{
    public NoDrawingRayCast rayCast;
    public GameObject FightingFlag;
    public GameObject StarRoot;
    public HpItem2 HpItem2;
    void Awake()
    {
        rayCast = gameObject.GetComponent<NoDrawingRayCast>();
        HpItem2.Init();
    }

    public override void SetData(FightUnit unit)
    {
        base.SetData(unit);
        // The fighting flag shows only when a unit with the same UId is in the deployed Units
        // list.
        if (BasePrefData<FightData>.Instance.Units.Find(i => i.UId == unit.UId) == null)
        {
            FightingFlag.gameObject.SetActive(false);
        }
        else
        {
            FightingFlag.gameObject.SetActive(true);
        }
        // Scaled to 40 so the model fits the tile.
        model.transform.localScale = new Vector3(40f, 40f, 40f);
        HpItem2.SetData(unit);
    }

    public UnityEngine.Events.UnityAction<PointerEventData> EventOnDrag;
    public UnityEngine.Events.UnityAction<UnitBagItem2, PointerEventData> EventOnBeginDrag;
    public UnityEngine.Events.UnityAction<PointerEventData> EventOnEndDrag;
    public UnityEngine.Events.UnityAction<UnitBagItem2> EventOnClick;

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

    GameObject fireFx;
    /// <summary>
    /// The effect is created once and then reused; calling again does nothing.
    /// </summary>
    public void PlayFireFx()
    {
        if (fireFx==null)
        {
            fireFx = CreateFireFx();
            fireFx.transform.SetParent(transform);
            fireFx.transform.localPosition = Vector3.zero;
            fireFx.transform.localScale = Vector3.one;
            fireFx.gameObject.SetActive(true);
        }
    }
    public GameObject CreateFireFx()
    {
        var prefab = Loader.Get<GameObject>("Prefab/Fx/caomeiguaijineng_new");
        GameObject go = GameObject.Instantiate(prefab);
        // Instantiated inactive so it shows only after it is parented and positioned.
        go.SetActive(false);
        return go;
    }
}
