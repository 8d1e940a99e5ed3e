using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Master skill button: tap or drag to select it, which shows a range circle that follows the
/// ground under the pointer. Releasing the drag or clicking the ground casts at the circle's
/// position.
/// </summary>
public class MasterSkillButton : SkillButtonBase
{
    protected GameObject rangeGO;
    bool isSelected;
    protected EventTrigger trigger;
    protected GameObject goCooldown;
    protected GameObject goSelected;
    private WhiteCircleMono wcMono;
    static public MasterSkillButton Selected;
    public override void ButtonInit()
    {
        if (rangeGO)
        {
            GamePool.Ins.RecycleGO(rangeGO.name, rangeGO.transform);
        }
        rangeGO = GamePool.Ins.GetGO("UnityWhiteCircle",true);
        // The circle's scale equals the skill range, so the prefab is assumed to be one unit wide
        // at scale 1.
        rangeGO.transform.localScale = Vector3.one * Data.SkillRange;
        rangeGO.transform.rotation = Quaternion.Euler(0, -90, 0);
        wcMono = rangeGO.GetComponent<WhiteCircleMono>();
        if (wcMono != null)
        {
            wcMono.TextMesh_Name.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(Data.NameKey);
            wcMono.TextMesh_Level.text = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(30013), BasePrefData<PlayerSkill>.Instance.GetLevel(Data.ID));
            wcMono.SetDescScale();
        }
        rangeGO.SetActive(false);
        // SetSelectState hides rangeGO, so rangeGO must already be fetched when this is called.
        SetSelectState(false);
        cdCounter = 0;
        AddEventTrigger();
    }

    void AddEventTrigger()
    {
        // The listeners are attached only once, even if ButtonInit runs again on a later Init.
        if (trigger == null)
        {
            trigger = imgIcon.gameObject.AddComponent<EventTrigger>();
            EventTrigger.Entry entry1 = new EventTrigger.Entry();
            entry1.eventID = EventTriggerType.PointerUp;
            entry1.callback.AddListener(OnPointerUp);
            trigger.triggers.Add(entry1);

            EventTrigger.Entry entry2 = new EventTrigger.Entry();
            entry2.eventID = EventTriggerType.Drag;
            entry2.callback.AddListener(OnDrag);
            trigger.triggers.Add(entry2);

            EventTrigger.Entry entry3 = new EventTrigger.Entry();
            entry3.eventID = EventTriggerType.EndDrag;
            entry3.callback.AddListener(OnEndDrag);
            trigger.triggers.Add(entry3);
        }
    }

    void SetSelectState(bool value)
    {
        isSelected = value;
        // When selecting, the old highlight goes back to the pool and a fresh one is taken below.
        // When deselecting, the existing one is reused and just hidden.
        if (goSelected)
        {
            if (value)
            {
                GamePool.Ins.RecycleGO(goSelected.name, goSelected.transform);
                goSelected = null;
            }
        }

        if (goSelected == null)
        {
            goSelected = GamePool.Ins.GetGO("20025_2", true);
            goSelected.transform.SetParent(transform, false);
            goSelected.transform.SetLocalScale(Vector3.one);
            goSelected.transform.SetAsFirstSibling();
        }

        goSelected.SetVisible(isSelected);

        if (value == false)
        {
            Selected = null;
            rangeGO.SetActive(false);
        }
        else
        {
            // Only one button can be selected at a time: the previous one is deselected before
            // this one takes over.
            Selected?.SetSelectState(false);
            Selected = this;
        }
    }

    public void UseSkill()
    {
        // MouseOnMove raised the circle 0.1 above the hit point. Taking it off again casts on the
        // ground surface.
        UseSkill(rangeGO.transform.position - new Vector3(0, 0.1f, 0));
    }

    public void UseSkill(Vector3 position)
    {
        cdCounter = Data.CD;
        cdMask.SetVisible(true);
        imgIcon.raycastTarget = false;
        SetSelectState(false);
        // The cooldown and input block are set before the cast, so a second tap in the same frame
        // is ignored.
        GameMode_Base.Ins.MasterSkillComs.UseSkill(skillID, null, position,true, Lv);
        GameModel.Instance.SkillTriggerCount++;
        if (!GameModel.Instance.SkillTriggerCounts.ContainsKey(skillID))
        {
            GameModel.Instance.SkillTriggerCounts.Add(skillID, 0);
        }
        GameModel.Instance.SkillTriggerCounts[skillID] += 1;

        TapDBManager.Instance.OnEvent("战斗：使用技能", new Dictionary<string, object>() { { "技能名", Data.Mark } });
    }

    public override void ButtonUpdate()
    {
        // A ground click while selected first moves the circle there, then casts 300 later through
        // the timer. Clicks over UI are ignored.
        if (GameMode_Base.Ins?.battleState == BattleState.Running && Selected == this && Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            MouseOnMove(Input.mousePosition);
            TimerSystem.Inst.AddTimer(300, () =>
            {
                if (!IsCD)
                    UseSkill();
            });
        }
    }

    public void OnPointerUp(BaseEventData eventData)
    {
        // A tap while already selected does nothing, so tapping does not toggle the button off.
        if (IsCD)
            return;

        if (GameMode_Base.Ins?.battleState == BattleState.Running)
        {
            if (Selected == this)
            {
                return;
            }
            SetSelectState(true);
        }
    }

    public void OnDrag(BaseEventData eventData)
    {
        if (GameMode_Base.Ins?.battleState == BattleState.Running)
        {
            if (!isSelected)
            {
                SetSelectState(true);
            }

            MouseOnMove(((PointerEventData)eventData).position);
        }
    }

    RaycastHit hit;
    /// <summary>
    /// 平台移动位置
    /// </summary>
    private void MouseOnMove(Vector2 pos)
    {
        // Only the Ground layer within 100 units is hit. A miss hides the circle. The hit point is
        // clamped to the map bounds, so the cast never lands off the map.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(pos), out hit,100f, LayerMask.GetMask("Ground")) && hit.collider != null)
        {
            if (!rangeGO.activeSelf)
            {
                rangeGO.SetActive(true);
            }

            Vector3 hitPos = hit.point + new Vector3(0, 0.1f, 0);
            rangeGO.transform.position = MapBoundManager.Ins.mapBounds.ClosestPoint(hitPos);
        }
        else
        {
            rangeGO.SetActive(false);
        }
    }

    public void OnEndDrag(BaseEventData eventData)
    {
        // Ending the drag over UI, such as dropping back on the bar, off the ground, or outside a
        // running battle cancels the cast. Otherwise it casts.
        if (EventSystem.current.IsPointerOverGameObject() || !rangeGO.activeSelf || GameMode_Base.Ins?.battleState != BattleState.Running)
        {
            SetSelectState(false);
        }
        else
        {
            UseSkill();
        }
    }



    public override void ButtonDisable()
    {
    }

    /// <summary>
    /// Swaps in a fresh ready-state effect from the pool, returning any old one first.
    /// </summary>
    public override void CoolingEnd()
    {
        if (goCooldown)
        {
            GamePool.Ins.RecycleGO(goCooldown.name, goCooldown.transform);
        }

        goCooldown = GamePool.Ins.GetGO("20025_1", true);
        goCooldown.transform.SetParent(transform, false);
        goCooldown.transform.SetLocalScale(Vector3.one);
        goCooldown.transform.SetAsFirstSibling();
        goCooldown.SetVisible(true);


    }
}
