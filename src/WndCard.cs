using System;
using System.Collections.Generic;
using Valnotia.Pool;
using UnityEngine;
using Valnotia.Timer;


/// <summary>
/// Minimal card info used for sorting the collection: id and quality.
/// </summary>
public struct CardEasyData
{
    public int ID;
    public int Quality;

    public CardEasyData(int id, int quality)
    {
        this.ID = id;
        this.Quality = quality;
    }
}


/// <summary>
/// Card collection grid: owned cards (level above zero) and unowned ones in two scroll lists,
/// sorted by level or quality.
/// </summary>
public class WndCard : BaseWndSingleton<WndCard, WndCardMono>
{
    private List<CardEasyData> allDatas = new List<CardEasyData>();
    private List<BaseCardItemUI> items = new List<BaseCardItemUI>();
    protected GameObjectPool poolClass = new GameObjectPool();
    protected CardSortType sortType;
    private int lv_x;
    private int lv_y;
    private long timeIndex;

    public override void OnInit(WndCardMono _T2)
    {
        base.OnInit(_T2);
        allDatas.Clear();
        mono.btnSort.SetClickEvent(SortOnClick);
        ItemsClear();
    }

    void SortOnClick()
    {
        // The sort button switches between level and quality.
        sortType = sortType == CardSortType.Level ? CardSortType.Quality : CardSortType.Level;
        RefreshGrid();
    }

    void SortData()
    {
        // The card list is built once: monsters with id up to 10000 that cost coins, then skills
        // with ids above 10000.
        if (allDatas.Count == 0)
        {
            var monsterDatas = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.FindAll(i => i.ID <= 10000 && i.CastCoin > 0);
            var skillDatas = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.FindAll(i => i.ID > 10000);
            for (int i = 0; i < monsterDatas.Count; i++)
            {
                var monster = monsterDatas[i];
                allDatas.Add(new CardEasyData(monster.ID, monster.Quality));
            }

            for (int i = 0; i < skillDatas.Count; i++)
            {
                var skill = skillDatas[i];
                allDatas.Add(new CardEasyData(skill.ID, skill.Quality));
            }
        }
        // Sorts descending by level or quality, then ascending by id as the tie-break so the order
        // is stable.
        allDatas.Sort((x, y) =>
        {
            if (sortType == CardSortType.Level)
            {
                lv_x = BasePrefData<CardData>.Instance.Get(x.ID).Lv;
                lv_y = BasePrefData<CardData>.Instance.Get(y.ID).Lv;
                if (lv_x != lv_y)
                {
                    return lv_y.CompareTo(lv_x);
                }
            }
            
            if (sortType == CardSortType.Quality)
            {
                if (y.Quality != x.Quality) return y.Quality.CompareTo(x.Quality);
            }
            return x.ID.CompareTo(y.ID);
        });
        CommonFunction.SetTxt(mono.txtSort, sortType == CardSortType.Level ? 2058 : 2059);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        SetLocalText();
        RefreshGrid();
        mono.itemCard.SetVisible(false);
    }

    public List<BaseCardItemUI> Items
    {
        get { return items; }
    }

    /// <summary>
    /// Rebuilds the whole grid: items go back to the pool and are spawned again in the new order.
    /// </summary>
    public void RefreshGrid()
    {
        mono.SVO_Active.Clear();
        mono.SVO_Active.Init(MgrMainUI.Ins.transform.parent);
        mono.SVO_Deactive.Clear();
        mono.SVO_Deactive.Init(MgrMainUI.Ins.transform.parent);
        SortData();
        ItemsClear();
        for (int i = 0; i < allDatas.Count; ++i)
        {
            BaseCardItemUI item = null;
            // Cards with a level above zero go to the active grid, the rest to the inactive one.
            var isactive = BasePrefData<CardData>.Instance.Get(allDatas[i].ID).Lv > 0;
            item = poolClass.Spawn("Prefab/UI/BaseCardItemUI").GetComponent<BaseCardItemUI>();
            item.SetData(allDatas[i].ID,
                obj =>
                {
                    BaseWndSingleton<WndCard, WndCardMono>.Instance.mono.ClickCardPopPanel.Open(item.dataId, item.transform as RectTransform, 356, item, true);
                }, null, mono.transform, 0.7f);
            UpdateGuideFlag(item);
            items.Add(item);

            if (isactive)
            {
                mono.SVO_Active.AddItem(item.gameObject, item.Root.gameObject);
                item.transform.SetParent(mono.gridActive);
            }
            else
            {
                mono.SVO_Deactive.AddItem(item.gameObject, item.Root.gameObject);
                item.transform.SetParent(mono.gridDeactive);
            }
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }

        timeIndex = TimerManager.Instance.Excute(0.3f, SetActiveSlideRoot, "");
        GameControl.Instance.CheckCardPanelRedPoint();
    }

    protected override void AddListener()
    {
        base.AddListener();
        Messenger.AddListener("RefreshLocalText", RefreshLocalText);
        Messenger.AddListener("RefreshCard", RefreshGrid);
        Messenger<int>.AddListener("ON_UPGRADE_CARD", RefreshOneItem);
        Messenger<int>.AddListener("ON_ADD_CARD_GO_TO_WAR", OnAddCardGoToWar);
        Messenger<int, int>.AddListener("ON_REMOVE_CARD_GO_TO_WAR", OnRemoveCardGoToWar);
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
        Messenger.RemoveListener("RefreshLocalText", RefreshLocalText);
        Messenger.RemoveListener("RefreshCard", RefreshGrid);
        Messenger<int>.RemoveListener("ON_UPGRADE_CARD", RefreshOneItem);
        Messenger<int>.RemoveListener("ON_ADD_CARD_GO_TO_WAR", OnAddCardGoToWar);
        Messenger<int, int>.RemoveListener("ON_REMOVE_CARD_GO_TO_WAR", OnRemoveCardGoToWar);
    }

    void RefreshLocalText()
    {
        SetLocalText();
        for (int i = 0; i < items.Count; i++)
        {
            items[i].RefreshLocalText();
        }
    }

    void SetLocalText()
    {
        CommonFunction.SetTxt(mono.txtTitle,
            BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2057)
                .ClearSpace());
        CommonFunction.SetTxt(mono.txtSort, sortType == CardSortType.Level ? 2058 : 2059);
        CommonFunction.SetTxt(mono.txtDeactive, 2186);
    }

    /// <summary>
    /// Replaces the pool without returning its items to it; pooled objects are no longer tracked.
    /// </summary>
    public void ItemsDestroy()
    {
        poolClass = new GameObjectPool();
        items.Clear();
    }

    public void ItemsClear()
    {
        ResetSlideRoot();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
                items[i].transform.SetParent(mono.transform);
            // Items are parented back under the window before returning to the pool, so they leave
            // the grids.
            poolClass.UnSpawn("Prefab/UI/BaseCardItemUI", items[i].gameObject);
        }

        items.Clear();
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        ItemsDestroy();
    }

    public void SetActiveSlideRoot()
    {
    }

    public void ResetSlideRoot(BaseCardItemUI item)
    {
    }

    public void ResetSlideRoot()
    {
    }

    /// <summary>
    /// Refreshes only the item with this id after an upgrade, with no re-sort.
    /// </summary>
    public void RefreshOneItem(int id)
    {
        BaseCardItemUI item = items.Find((i) => { return i.GetId() == id; });
        if (item != null)
        {
            item.SetData();
            UpdateGuideFlag(item);
        }
    }

    public void OnAddCardGoToWar(int index)
    {
    }

    public void OnRemoveCardGoToWar(int cardId, int index)
    {
    }

    /// <summary>
    /// Adds the upgrade guide marker when the card can be upgraded and removes it when it cannot.
    /// </summary>
    public void UpdateGuideFlag(BaseCardItemUI cardItem)
    {
        if (cardItem.CanUpgrade())
        {
            GuideFlag.AddGuideFlag(cardItem.click.gameObject, GuideSubStep.BasicCardLevelUpgradeButton, cardItem.dataId);
        }
        else
        {
            GuideFlag item = cardItem.click.GetComponent<GuideFlag>();
            if (item != null)
            {
                GameObject.Destroy(item);
            }
        }
    }

    public void ScrollToItem(RectTransform rect)
    {
        CommonFunction.CenterOnItem(rect,mono.scrollRect, mono.ViewPort, mono.Content, 0.75f);
    }
}
