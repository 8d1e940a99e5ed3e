using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public enum SelectCardAdType
{
    Refresh,
    AllGet
}

/// <summary>
/// Three-card pick panel; each slot holds one monster and one skill item and shows the one matching
/// the drawn card.
/// </summary>
public class SelectCardPanel : MonoBehaviour
{
    /// <summary>
    /// Keys are slot indices 0 to 2; Invoke_GetAll reads items[i] by those keys.
    /// </summary>
    Dictionary<int, BaseCardItem> items = new Dictionary<int, BaseCardItem>();
    public Dictionary<int, BaseCardItem> Items { get { return items; } }
    List<FightUnit> units = new List<FightUnit>();

    SelectCardAdType curAdType;

    public TextMeshProUGUI txtTitle;
    public TextMeshProUGUI txtBtn;
    public TextMeshProUGUI txtNotify;

    public GameObject ItemPref;
    public List<GameObject> ItemPosRoots;
    public GameObject BtnRefresh;
    bool inited;
    /// <summary>
    /// Init builds one monster and one skill item for each of three slots, so ItemPosRoots needs at
    /// least three entries.
    /// </summary>
    public void Init()
    {
        inited = true;
        txtTitle.SetTxt(2223);
        items.Clear();
        for (int i = 0; i < 3; i++)
        {
            var prefab = Loader.Get<GameObject>("Prefab/UI/CardItemMonster");
            GameObject go = Instantiate(prefab);
            go.transform.SetParent(ItemPosRoots[i].transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            cardItemMonsters.Add(go.GetComponent<BaseCardItem>());

            prefab = Loader.Get<GameObject>("Prefab/UI/CardItemSkill");
            go = Instantiate(prefab);
            go.transform.SetParent(ItemPosRoots[i].transform);
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.SetActive(false);
            cardItemSkills.Add(go.GetComponent<BaseCardItem>());
        }
        BtnRefresh.SetButtonClick(Invoke_Btn);
    }

    public void OnOpen(Action completeCallback)
    {
        if (!inited) Init();
        this.completeCallback = completeCallback;
        gameObject.SetActive(true);
        // Both branches refresh with the Normal type.
        if (BasePrefData<MapRoleData>.Instance.FirstRandomCard)
            Refresh(CardRefreshType.Normal);
        else
            Refresh();
        GuideManager.Instance.TriggerLargeGuide(303);
    }
    public void Refresh(CardRefreshType type = CardRefreshType.Normal)
    {
        RandomAdType();
        RefreshUnitData(count: 3, type);
        items.Clear();
        CardItemMonster CardItemMonster = null;
        for (int i = 0; i < units.Count; i++)
        {
            BaseCardItem item = null;
            if (units[i].CardType == CardType.Monster)
            {
                item = cardItemMonsters[i];
                cardItemSkills[i].OnClose();

            }
            else if (units[i].CardType == CardType.Skill)
            {
                item = cardItemSkills[i];
                cardItemMonsters[i].OnClose();
            }
            // Assumes every unit is a Monster or Skill card; any other type leaves item null.
            item.SetData(units[i], ItemOnClick, item, transform, 1f);
            item.gameObject.SetActive(true);
            items.Add(i, item);
            // The middle slot's monster card gets guide flag 101.
            if (i == 1)
                CardItemMonster = item as CardItemMonster;
        }
        if (CardItemMonster != null)
            GuideFlag.AddGuideFlag(CardItemMonster.click.gameObject, 101);

        if (curAdType == SelectCardAdType.Refresh)
        {
            txtBtn.SetTxt(40004);
            txtNotify.SetTxt(10002);
        }
        else if (curAdType == SelectCardAdType.AllGet)
        {
            txtBtn.SetTxt(40007);
            txtNotify.SetTxt(40008);
        }
    }
    /// <summary>
    /// count:随机几张卡牌
    /// </summary>
    void RefreshUnitData(int count = 3, CardRefreshType type = CardRefreshType.Normal)
    {
        CardType cardType = CardType.None;
        // On the first random draw only monsters are drawn.
        if(BasePrefData<MapRoleData>.Instance.FirstRandomCard)
            cardType = CardType.Monster;

        // With no deployed units and no monster in the bag, a monster is forced so the player can
        // field one.
        if (BasePrefData<FightData>.Instance.Units.Count == 0)
        {
            if (BasePrefData<FightData>.Instance.UnitBag
                .FindAll(i => i.CardType == CardType.Monster)
                .Count == 0)
                cardType = CardType.Monster;
        }

        units.Clear();
        List<int> locks = new List<int>();

        List<int> list;
        if (type == CardRefreshType.Advanced)
        {
            // Advanced locks one random slot to the "4|5" pool, Super locks all slots.
            locks.Add(UnityEngine.Random.Range(0, count));
        }
        else if (type == CardRefreshType.Super)
        {
            for (int i = 0; i < count; i++)
            {
                locks.Add(i);
            }
        }

        // Three or more skill cards in the bag force monsters only.
        if (BasePrefData<FightData>.Instance.UnitBag.FindAll(i => i.CardType == CardType.Skill).Count >= 3)
        {
            cardType = CardType.Monster;
        }

        list = new List<int>();
        for (int i = 0; i < count; i++)
        {
            string str = "";
            if (locks.Contains(i))
                str = "4|5";
            else
                str = "2|3|4|5";
            List<FightUnit> lstUnit = null;
            // On the last slot, when the earlier draws share one id, that id is excluded so the
            // three cards are not all the same.
            if (i == count - 1 && list.Count == 1)
            {
                lstUnit = GameControl.Instance.RandomRoleFightUnits(str, cardType, 1, ignoreId: list[0]);
            }
            else
            {
                lstUnit = GameControl.Instance.RandomRoleFightUnits(str, cardType, 1, ignoreId:-1);
            }
            units.AddRange(lstUnit);
            // Only distinct ids are recorded, so list.Count == 1 means every earlier draw was the
            // same unit.
            if (!list.Contains(lstUnit[0].Id))
            {
                list.Add(lstUnit[0].Id);
            }
        }
    }

    List<BaseCardItem> cardItemMonsters = new List<BaseCardItem>();
    List<BaseCardItem> cardItemSkills = new List<BaseCardItem>();
    public void OnClose()
    {
        this.gameObject.SetActive(false);
        foreach (var item in items)
        {
            item.Value.OnClose();
        }
        if (completeCallback != null)
        {
            completeCallback();
        }
    }
    void ItemOnClick(object data)
    {
        BaseCardItem item = data as BaseCardItem;
        // Closes first, running the completion callback before the card is added in the alive-card
        // panel.
        OnClose();

        WndNewMainMono mono = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono;
        mono.AllAliveCardPanel.OnOpen(() =>
        {
            int result = AddCard(item, () =>
            {
                BasePrefData<FightData>.Instance.Save();
                Messenger<string>.Broadcast("REFRESH_MAP_UI_BTN", "ADD_ARMY");
            });

            mono.AllAliveCardPanel.RefreshByResult(result, item.Unit);

            BasePrefData<MapRoleData>.Instance.FirstRandomCard = false;
            BasePrefData<MapRoleData>.Instance.Save();
        });
    }

    public int AddCard(BaseCardItem item, Action callback)
    {
        // Ids above 10000 are skill cards; the rest, monsters.
        if (item.Unit.Id > 10000)
            item.Unit.CardType = CardType.Skill;
        else
            item.Unit.CardType = CardType.Monster;

        int result = GameControl.Instance.GetNewCard(
            item.Unit, 
            () => { if (callback != null) callback(); }
        );
        return result;
    }
    private Action completeCallback;
    public void Invoke_Btn(object obj)
    {
        DiamondCostMono costMono = BtnRefresh.GetComponent<DiamondCostMono>();
        if (costMono != null)
        {
            costMono.Procressing(()=> 
            {
                if (curAdType == SelectCardAdType.Refresh)
                {
                    Invoke_Refresh();
                }
                else
                {
                    Invoke_GetAll();
                }

            }, curAdType == SelectCardAdType.Refresh? "选卡刷新":"选卡我全都要");
        }
        else
        {
            if (curAdType == SelectCardAdType.Refresh)
            {
                Invoke_Refresh();
            }
            else
            {
                Invoke_GetAll();
            }

        }
    }
    public void Invoke_Refresh()
    {
        // Both branches refresh with the Advanced type.
        if (BasePrefData<MapRoleData>.Instance.FirstRandomCard)
            Refresh(CardRefreshType.Advanced);
        else
            Refresh(CardRefreshType.Advanced);

        // Toggling active off and on restarts the panel's OnEnable behaviour after a refresh.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }

    public void Invoke_GetAll()
    {
        WndNewMainMono mono = BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono;
        // Cards are added inside the alive-card panel callback, after OnClose below has already
        // run.
        mono.AllAliveCardPanel.OnOpen(() =>
        {
            for (int i = 0; i < items.Count; i++)
            {
                int result = AddCard(items[i], () => { });
                BasePrefData<FightData>.Instance.Save();
                mono.AllAliveCardPanel.RefreshByResult(result, items[i].Unit);
            }
        });
        Messenger<string>.Broadcast("REFRESH_MAP_UI_BTN", "ADD_ARMY");
        BasePrefData<MapRoleData>.Instance.FirstRandomCard = false;
        BasePrefData<MapRoleData>.Instance.Save();
        OnClose();
    }

    /// <summary>
    /// The first pick offers take-all; later picks offer refresh.
    /// </summary>
    public void RandomAdType()
    {
        if (BasePrefData<MapRoleData>.Instance.FirstRandomCard)
        {
            curAdType = SelectCardAdType.AllGet;
        }
        else
        {
            curAdType = SelectCardAdType.Refresh;
        }
    }
}
