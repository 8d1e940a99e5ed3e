using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Monster card that also shows HP and a flag for units currently in the fight.
/// </summary>
public class CardItemMonster2 : CardItemMonster
{
    public HpItem2 HpItem2;
    private bool initedHpItem;
    public GameObject FightingFlag;
    private bool isGray;

    public override void SetData(FightUnit unit, Action<object> clickCallback, object clickParam, Transform panelTrans, float rootScale = 1)
    {
        base.SetData(unit, clickCallback, clickParam, panelTrans, rootScale);
        // HpItem2.Init runs only once per widget, even when SetData is called again on reuse.
        if (!initedHpItem)
        {
            if (HpItem2 != null)
                HpItem2.Init();
            initedHpItem = true;
        }
        // A unit counts as in the fight when its UId appears in the fielded units list.
        var inFight = BasePrefData<FightData>.Instance.Units.Find(i => i.UId == unit.UId) != null;
        if (!inFight)
        {
            if (FightingFlag != null)
            {
                FightingFlag.gameObject.SetActive(false);
            }
            if (isGray)
            {
                isGray = false;
            }
        }
        else
        {
            if (FightingFlag != null)
            {
                FightingFlag.gameObject.SetActive(true);
            }
            if (!isGray)
            {
                isGray = true;
            }
        }
        if (HpItem2 != null)
        {
            HpItem2.SetData(unit);
        }
    }
    public void AddItemUIHandler()
    {
        // The component is added only if it is missing, so repeated calls never stack handlers.
        if (this.transform.GetComponent<ItemUIHandler>() == null)
        {
            this.gameObject.AddComponent<ItemUIHandler>();
        }
    }
}
