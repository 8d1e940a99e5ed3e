using TMPro;
using UnityEngine;

/// <summary>
/// Chest loot tile; the cancel button only hides it.
/// </summary>
public class UnitChestLoot : RecruitItem
{
    [Space]
    public GameObject btnCancel;
    public TextMeshProUGUI  txtCancel;
    void Awake()
    {
        btnCancel.SetClickEvent(CancelOnClick); 
    }

    void CancelOnClick()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows a monster unit at that id's stored card level.
    /// </summary>
    public void SetData(int id, int star)
    {
        SetData(new FightUnit(id, star, BasePrefData<CardData>.Instance.Get(id).Lv, CardType.Monster));
        gameObject.SetActive(true);
    }
}
