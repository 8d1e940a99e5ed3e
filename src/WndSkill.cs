using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WndSkill : BaseWndSingleton<WndSkill, WndSkillMono>
{
    public enum SortType
    {
        Level,
        Quality,
    }

    private List<SkillConfigData> dataActive = new List<SkillConfigData>();
    private List<SkillConfigData> dataDeactive = new List<SkillConfigData>();

    private List<WndItemSkill> itemsActive = new List<WndItemSkill>();
    private List<WndItemSkill> itemsDeactive = new List<WndItemSkill>();

    private WndItemSkill itemSelected;
    protected List<int> slotData;
    protected SortType sortType;

    public override void OnInit(WndSkillMono _T2)
    {
        base.OnInit(_T2);

        mono.btnSort.SetClickEvent(() =>
        {
            // Toggles between the two sort orders, then re-sorts and redraws.
            sortType = sortType == SortType.Level ? SortType.Quality : SortType.Level;
            RefreshGrid();
        });

        var item = mono.skillsGrid_Active.GetComponentInChildren<WndItemSkill>();
        item?.SetVisible(false);
        item = mono.skillsGrid_Deactive.GetComponentInChildren<WndItemSkill>();
        item?.SetVisible(false);

        mono.btnUse.SetClickEvent(UseOnClick);

        mono.btnDetail.SetClickEvent(() => 
        { 
            WndUtil.OpenWnd("WndSkillDetail", MgrMainUI.Ins.TopPanel);
            BaseWndSingleton<WndSkillDetail, WndSkillDetailMono>.Instance.SetData(mono.skillItemSelection?.Data, true);
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        FillCurSkills();
        RefreshData();
        RefreshGrid();

        CommonFunction.SetTxt(mono.txtTitle, 2180);
        CommonFunction.SetTxt(mono.txtTitle_Deactive, 2182);

        mono.skillSelection.SetVisible(false);

        CommonFunction.SetTxt(mono.txtTitle_Selected, 2183);
        mono.skillSelected.SetVisible(false);

        CommonFunction.SetTxt(mono.txtDetail, 2163);
        CommonFunction.SetTxt(mono.txtUse, 2164);
    }

    private void FillCurSkills()
    {
        var skills = BasePrefData<PlayerSkill>.Instance.Used;
        for (int i = 0; i < mono.itemSlots.Length; i++)
        {
            mono.itemSlots[i].SetData(i < skills.Count ? skills[i] : 0);
        }
    }

    void SortData()
    {
        CommonFunction.SetTxt(mono.txtSort, sortType == SortType.Level ? 2058 : 2059);
        dataActive.Sort((x, y) =>
        {
            if (sortType == SortType.Level)
            {
                // Level order is descending by player level. Ties, and quality ties, fall back to
                // ascending ID so the order stays stable.
                lv_x = BasePrefData<PlayerSkill>.Instance.Get(x.ID).Lv;
                lv_y = BasePrefData<PlayerSkill>.Instance.Get(y.ID).Lv;
                if (lv_x != lv_y)
                {
                    return lv_y.CompareTo(lv_x);
                }
            }
            else if (sortType == SortType.Quality && y.Quality != x.Quality)
            {
                return y.Quality.CompareTo(x.Quality);
            }
            return x.ID.CompareTo(y.ID);
        });
        // Locked skills have no player level, so only the quality sort applies to them. Otherwise
        // they are ordered by ID.
        dataDeactive.Sort((x, y) =>
        {
            return sortType == SortType.Quality && y.Quality != x.Quality ? y.Quality.CompareTo(x.Quality) : x.ID.CompareTo(y.ID);
        });
    }

    /// <summary>
    /// These are shared scratch values for the comparer and are only valid inside SortData.
    /// </summary>
    int lv_x, lv_y;
    public void RefreshGrid()
    {
        SortData();
        itemsActive.RemoveAll(i => i == null);
        int j = 0;
        for (int i = 0; i < dataActive.Count; i++)
        {
            // Equipped skills are left out of the owned grid. j counts only the items shown, so
            // pooled items stay packed.
            if (BasePrefData<PlayerSkill>.Instance.Used.Contains(dataActive[i].ID))
            {
                continue;
            }
            WndItemSkill itemSkill = CommonFunction.GetNewItem(ref itemsActive, j++, mono.skillsGrid_Active);
            itemSkill.SetData(dataActive[i]);
            itemSkill.SetClickEvent(SelectOnClick, itemSkill);
        }
        // Pooled items beyond the current count are hidden, not destroyed.
        for (int i = j; i < itemsActive.Count; i++)
        {
            itemsActive[i].SetVisible(false);
        }

        itemsDeactive.RemoveAll(i => i == null);
        for (int i = 0; i < dataDeactive.Count; i++)
        {
            WndItemSkill itemSkill = CommonFunction.GetNewItem(ref itemsDeactive, i, mono.skillsGrid_Deactive);
            itemSkill.SetData(dataDeactive[i]);
            CommonFunction.SetGray(itemSkill.gameObject, true, true, false, true);
        }
        for (int i = dataDeactive.Count; i < itemsDeactive.Count; i++)
        {
            itemsDeactive[i].SetVisible(false);
        }
    }

    public void RefreshData()
    {
        dataActive.Clear();
        dataDeactive.Clear();
        foreach (var item in BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList)
        {
            // Skills with no icon are not listed in either grid or counted.
            if (string.IsNullOrEmpty(item.Icon))
            {
                continue;
            }
            if (BasePrefData<PlayerSkill>.Instance.Exist(item.ID))
            {
                dataActive.Add(item);
            }
            else 
            {
                dataDeactive.Add(item);
            }
        }

        RefreshGrid();        
        // The title shows owned against total listed, for example 12 of 40.
        CommonFunction.SetTxt(mono.txtTitle_Active, 2181, dataActive.Count, dataActive.Count+dataDeactive.Count);        
    }

    protected void SelectOnClick(object obj)
    {
        CancelSelected();
        itemSelected = obj as WndItemSkill;
        // Selection needs itemSelected to be set. UseOnClick reads it without a null check.
        mono.skillItemSelection.SetData(itemSelected.Data);
        mono.skillSelection.position = itemSelected.transform.position;
        mono.skillSelection.SetVisible(true);
    }

    public void CancelSelected()
    {
        if (itemSelected != null)
        {
            itemSelected.transform.DOPunchScale(Vector3.one * 0.1f, 0.2f).SetEase(Ease.OutElastic).SetUpdate(true);
        }
        itemSelected = null;
    }
    protected void UseOnClick()
    {
        mono.skillItemSelected.SetData(itemSelected.Data);
        mono.skillItemSelected.SetLocalPosition(Vector3.zero);
        mono.SetSelected(true);
    }

    protected void ItemSlotOnDrop(WndItemSlot item)
    {
        // The slot is filled first, and the saved list is then rebuilt from every slot's displayed
        // data, with 0 for empty.
        item.SetData(itemSelected.Data.ID);
        if (slotData == null)
        {
            // The list is sized once to the slot count and reused.
            slotData = new List<int>(new int[mono.itemSlots.Length]);
        }
        for (int i = 0; i < mono.itemSlots.Length; i++)
        {
            var skill = mono.itemSlots[i]?.ItemSkill.Data;
            slotData[i] = skill == null ? 0 : skill.ID;
        }
        BasePrefData<PlayerSkill>.Instance.SetUsed(slotData);
        RefreshGrid();
    }

    /// <summary>
    /// This returns true only when a skill has been picked with Use. It then places the skill and
    /// leaves selection mode.
    /// </summary>
    public bool CanFillSlot(WndItemSlot item)
    {
        if (!mono.skillSelected.gameObject.activeSelf)
        {
            return false;
        }
        ItemSlotOnDrop(item);
        mono.SetSelected(false);
        return true;
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
    }
    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
    }
    void RefreshLocalText()
    {
        CommonFunction.SetTxt(mono.txtTitle, CommonFunction.ClearSpace(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2180)));
        CommonFunction.SetTxt(mono.txtTitle_Deactive, 2182);
        CommonFunction.SetTxt(mono.txtTitle_Selected, 2183);
        CommonFunction.SetTxt(mono.txtDetail, 2163);
        CommonFunction.SetTxt(mono.txtUse, 2164);
        RefreshGrid();
    }
}
