using System;
using UnityEngine;

/// <summary>		
/// 延时添加倒计时UI
/// </summary>
public class SkillPart_AddClockItem : SkillPartBase
{
    float delayTime = 0;
    float clockTime = 0;
    Vector3 tarPos;
    public SkillPart_AddClockItem(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Vector3 _tarPos, float _clockTime, float _delaytime = 0)
        : base(_belongGroup, condition)
    {
        clockTime = _clockTime;
        delayTime = _delaytime;
        tarPos = _tarPos;
    }

    public override void Start()
    {
        // With no delay the marker appears at once, because End creates it.
        if (delayTime <= 0)
        {
            End();
        }
    }

    public override void Action()
    {
        if (delayTime > 0)
        {
            delayTime -= Time.deltaTime;
            if (delayTime <= 0)
            {
                delayTime = 0;
                End();
            }
        }
    }
    /// <summary>
    /// Creating the marker inside End ties it to the delay finishing. Calling End twice would add
    /// two markers.
    /// </summary>
    public override void End()
    {
        base.End();
        GameObject item = GamePool.Ins.GetGO("ClockItem", true, GamePool.PoolType.Prefab);
        if (FightSceneUI.Ins != null)
        {
            item.transform.SetParent(FightSceneUI.Ins.hpUIRoot.transform);
        }
        else
        {
            // If there is no fight UI instance, it falls back to the tagged HP root object.
            item.transform.SetParent(GameObject.FindGameObjectWithTag("FightHpRoot").transform);
        }
        item.transform.localScale = Vector3.one * 0.5f;
        Vector2 screenPosition = CommonFunction.WorldPointToUIPoint(GameObject.FindGameObjectWithTag("FightHpCanvas").GetComponent<Canvas>(), tarPos);
        // Placed 20 UI units below the world point, for example (100,50) becomes (100,30).
        item.transform.localPosition = screenPosition + new Vector2(0, -20);
        item.transform.GetComponent<ClockItem>().ClockStart(clockTime, tv.BelongUnit.UnitType);
    }
}
