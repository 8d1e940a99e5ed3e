using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;
using Valnotia.Pool;
using DG.Tweening;
using Coffee.UIEffects;

/// <summary>
/// Card selection panel: lists every unlocked card, moves cards chosen for battle under
/// PreprareCardsRoot and the rest under gridActive, and runs the swap animation.
/// </summary>
public class SelectGoToWarPanel : MonoBehaviour
{
    public Vector3 centerPos = new Vector3(0, -247);
    public Transform CloneRoot;
    public TextMeshProUGUI TxtCloneTip;

    public RectTransform Title;
    public ScrollRect scrollRect;
    public RectTransform viewPointTransform;
    public RectTransform contentTransform;
    public CanvasGroup Actives;

    public GameObject BtnRoot;
    public Image BtnStart;
    public GoToWarCards GoToWarCards;
    public RectTransform PreprareCardsRoot;
    protected CardSortType sortType = CardSortType.Level;
    public GameObject btnSort;
    public TextMeshProUGUI txtSort;
    public Transform gridActive;
    private List<BaseCardItemUI> items = new List<BaseCardItemUI>();
    protected GameObjectPool poolClass = new GameObjectPool();
    private List<CardEasyData> allDatas = new List<CardEasyData>();
    private int lv_x;
    private int lv_y;
    public List<BaseCardItemUI> Items => items;

    public void Init ()
    {
        CommonFunction.SetButtonClick(BtnStart.gameObject, Invoke_Start);
        btnSort.SetClickEvent(SortOnClick);
        RectTransform rectTransform = GetComponent<RectTransform>();
        rectTransform.anchorMin = new Vector2(0, 0);
        rectTransform.anchorMax = new Vector2(1, 1);
        rectTransform.offsetMin = new Vector2(0, 0);
        rectTransform.offsetMax = new Vector2(0, 0);
    }

    protected bool addListener;
    public void RefreshGrid ()
    {
        // Sorting comes first so the pooled items are spawned and parented in sorted order.
        SortData();

        int j = 0;
        ItemsClear();
        for (int i = 0;i < allDatas.Count;i++)
        {
            // Cards at level 0 or below count as locked and get no item; j counts only the shown
            // cards.
            if(BasePrefData<CardData>.Instance.Get(allDatas[i].ID).Lv <= 0)
            {
                continue;
            }
            BaseCardItemUI item = poolClass.Spawn("Prefab/UI/BaseCardItemUI").GetComponent<BaseCardItemUI>();
            item.SetData(allDatas[i].ID, (obj) => {
                BaseWndSingleton<WndCard, WndCardMono>.Instance.mono.ClickCardPopPanel.Open(item.dataId, item.transform as RectTransform, 356, item, false);
            }, null, transform, 0.65f);
            items.Add(item);

            if (BasePrefData<PrepareWarData>.Instance.PrepareCards.Find(o=>o.CardId == allDatas[i].ID) != null)
            {
                item.transform.SetParent(PreprareCardsRoot);
            }
            else
            {
                item.transform.SetParent(gridActive);
                // Only cards left in the grid get a guide flag, indexed by their shown position.
                UpdateGuideFlag(item, j);
            }
            
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            j++;
        }
    }

    private void SortData ()
    {
        // The card list is built once from config and kept; later calls only re-sort it.
        if (allDatas.Count == 0)
        {
            // Monster IDs go up to 10000 and need a CastCoin above zero; IDs above 10000 come from
            // the skill config.
            List<MonsterData> monsters = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList.FindAll(i => i.ID <= 10000 && i.CastCoin>0);
            List<SkillConfigData> skillConfigs = BaseRefDataSingleton<RefSkillConfigList, SkillConfigData>.Instance.refList.FindAll(i => i.ID > 10000);
            for (int i=0;i<monsters.Count;i++)
            {
                CardEasyData data = new CardEasyData(monsters[i].ID, monsters[i].Quality);
                allDatas.Add(data);
            }
            for (int i = 0; i < skillConfigs.Count; i++)
            {
                CardEasyData data = new CardEasyData(skillConfigs[i].ID, skillConfigs[i].Quality);
                allDatas.Add(data);
            }
        }

        // Level mode sorts by level descending and Quality mode by quality descending; ties, and
        // every other mode, fall back to ascending ID so the order stays stable.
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
                if (y.Quality != x.Quality)
                {
                    return y.Quality.CompareTo(x.Quality);
                }
            }

            return x.ID.CompareTo(y.ID);
        });

        // The sort button label shows the current mode, using text ID 2058 for Level and 2059
        // otherwise.
        CommonFunction.SetTxt(txtSort, sortType == CardSortType.Level ? 2058 : 2059);
    }

    public void ItemsClear ()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                // Items go back under this panel before returning to the pool, so none stays under
                // the battle or grid roots.
                items[i].transform.SetParent(transform);
            }
            poolClass.UnSpawn("Prefab/UI/BaseCardItemUI", items[i].gameObject, false);
        }
        items.Clear();
    }

    public void OnOpen ()
    {
        // Init runs again after RefreshGrid, so the battle slots match the items just built.
        GoToWarCards.Init();
        // Map input stays banned while the panel is open; Update also sets this every frame.
        GameControl.Instance.BanMapOperating = true;

        TxtCloneTip.gameObject.SetActive(false);
        gameObject.SetActive(true);
        RefreshGrid();

        GoToWarCards.Init();
        AddListener();
        GuideManager.Instance.TriggerLargeGuide(101);
    }

    public void OnClose ()
    {
        GameControl.Instance.BanMapOperating = false;
        ItemsClear();
        gameObject.SetActive(false);
        RemoveListener();
    }

    public void RefreshOneItem (int id)
    {
        BaseCardItemUI item = items.Find(i => i.GetId() == id);
        if (item != null)
        {
            item.SetData();
        }
        GoToWarCards.RefreshOneItem(id);
    }

    /// <summary>
    /// The addListener flag stops handlers being added twice when the panel is opened more than
    /// once.
    /// </summary>
    protected void AddListener ()
    {
        if (addListener)
        {
            return;
        }
        Messenger.AddListener("RefreshCard", RefreshGrid);
        Messenger<int>.AddListener("ON_UPGRADE_CARD", RefreshOneItem);
        Messenger<int>.AddListener("ON_ADD_CARD_GO_TO_WAR", OnAddCardGoToWar);
        Messenger<int, int>.AddListener("ON_REMOVE_CARD_GO_TO_WAR", OnRemoveCardGoToWar);
        Messenger<int>.AddListener("SWAP_GO_TO_WAR", Swap);
        addListener = true;
    }

    protected void RemoveListener ()
    {
        if (!addListener)
        {
            return;
        }
        Messenger.RemoveListener("RefreshCard", RefreshGrid);
        Messenger<int>.RemoveListener("ON_UPGRADE_CARD", RefreshOneItem);
        Messenger<int>.RemoveListener("ON_ADD_CARD_GO_TO_WAR", OnAddCardGoToWar);
        Messenger<int, int>.RemoveListener("ON_REMOVE_CARD_GO_TO_WAR", OnRemoveCardGoToWar);
        Messenger<int>.RemoveListener("SWAP_GO_TO_WAR",Swap);
        addListener = false;
    }

    public void OnAddCardGoToWar (int index)
    {
        // Find must return a card for this index; with no match the CardId read throws.
        int cardId = BasePrefData<PrepareWarData>.Instance.PrepareCards.Find(o => o.Index == index).CardId;
        GoToWarCards.AddItem(index);
        items.Find(i => i.GetId() == cardId).transform.SetParent(PreprareCardsRoot);
    }

    public void OnRemoveCardGoToWar (int cardId, int index)
    {
        GoToWarCards.RemoveItem(index);
        items.Find(i => i.GetId() == cardId).transform.SetParent(gridActive);
    }

    public void OnDestroy ()
    {
        GameControl.Instance.BanMapOperating = false;
        RemoveListener();
    }

    /// <summary>
    /// Start needs at least one card chosen; with none it only shows a hint and returns.
    /// </summary>
    public void Invoke_Start (object obj)
    {
        if (BasePrefData<PrepareWarData>.Instance.PrepareCards.Count == 0)
        {
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(800022);
            return;
        }

        BasePrefData<MapRoleData>.Instance.HasPopGoToWarPanel = true;
        BasePrefData<MapRoleData>.Instance.Save();

        for (int i = 0; i < BasePrefData<PrepareWarData>.Instance.PrepareCards.Count; i++)
        {
            FightUnit unit = new FightUnit(BasePrefData<PrepareWarData>.Instance.PrepareCards[i].CardId, 1, 1, CardType.Monster);
            unit.Level = BasePrefData<CardData>.Instance.Get(unit.Id).Lv;
            // IDs above 10000 are treated as skill cards and lower IDs as monsters, matching
            // SortData.
            if (unit.Id > 10000)
            {
                unit.CardType = CardType.Skill;
            }
            else
            {
                unit.CardType = CardType.Monster;
            }
            GameControl.Instance.GetNewCard(unit,delegate ()
            {
            });
        }


        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.UpdateMapBtnValue();

        // Fight data is saved after every chosen card is handed to GameControl.
        BasePrefData<FightData>.Instance.Save();

        OnClose();

        
        MapManager.Instance.WatchGlobal(delegate() {
            GuideManager.Instance.TriggerLargeGuide(301);
            });
    }

    void Update () {
        // Sets the map ban every frame while the panel is active, so other code cannot clear it
        // during selection.
        GameControl.Instance.BanMapOperating = true;
    }

    private void SortOnClick ()
    {
        // The sort mode toggles between Level and Quality, and the grid is rebuilt.
        sortType = sortType == CardSortType.Level ? CardSortType.Quality : CardSortType.Level;
        RefreshGrid();
    }

    public void UpdateGuideFlag (BaseCardItemUI cardItem, int index)
    {
        GuideFlag.AddGuideFlag(cardItem.click.gameObject, 109, index);
    }

    /// <summary>
    /// Swap animation: a clone of the picked grid card flies to the centre, the battle slots shake,
    /// and tapping one replaces that slot's card with the picked one.
    /// </summary>
    public void Swap(int cardId)
	{
		BaseCardItemUI srcCardItem = items.Find(i => i.dataId == cardId);

        if (srcCardItem == null) return;

        CommonFunction.CenterOnItem(Title, scrollRect, viewPointTransform, contentTransform, 0.5f,delegate()
        {
        }
        , Ease.OutCubic);

        GameObject clone = Instantiate(srcCardItem.gameObject, transform);
        // ignoreLayout keeps the clone from being placed by a layout group, so the tweens alone
        // move it.
        clone.AddComponent<LayoutElement>().ignoreLayout = true;

        (clone.transform as RectTransform).anchorMin = new Vector2(0.5f, 0.5f);
        (clone.transform as RectTransform).anchorMax = new Vector2(0.5f, 0.5f);

        // The world position is copied before the parent changes, so the clone starts where the
        // source card sits.
        clone.transform.position = srcCardItem.transform.position;
        clone.transform.localScale = Vector3.one;
        clone.transform.SetParent(CloneRoot);

        btnSort.gameObject.SetActive(false);
        BtnRoot.gameObject.SetActive(false);
        TxtCloneTip.gameObject.SetActive(true);
        TxtCloneTip.color = new Color(1, 1, 1, 0);

        TxtCloneTip.DOColor(new Color(1, 1, 1, 1), 0.3f);

        // Scrolling stays off until a slot is tapped, so the grid cannot move under the clone.
        scrollRect.enabled = false;

        Actives.DOFade(0, 0.3f).OnComplete(delegate() {
        });

        centerPos = new Vector3(0, -509, 0);
        (clone.transform as RectTransform).DOAnchorPos(centerPos, 0.4f).OnComplete(delegate ()
        {
        });

        for (int i = 0; i < GoToWarCards.Items.Count; i++)
        {
            // Empty slots and slots with CardId 0 are skipped and do not shake.
            if (GoToWarCards.Items[i].Data == null || GoToWarCards.Items[i].Data.CardId == 0) continue;

            //如果已经上场
            PrepareCard prepareCardData = BasePrefData<PrepareWarData>.Instance.PrepareCards.Find(o => o.CardId == GoToWarCards.Items[i].Data.CardId);
            if (prepareCardData != null)
            {
                //开启震动
                GoToWarCards.Items[i].StartShake((cardItem) =>
                {
                    scrollRect.enabled = true;
                    cardItem.Root.gameObject.SetActive(false);
                    int removeId = cardItem.dataId;
                    // The picked card's grid item moves to the battle root at once, before the fly
                    // tween ends.
                    items.Find(o=>o.GetId() == srcCardItem.dataId).transform.SetParent(PreprareCardsRoot);
                    clone.transform.DOMove(cardItem.transform.position, 0.35f).OnComplete(delegate()
                    {
                        Destroy(clone.gameObject);
                        cardItem.Root.gameObject.SetActive(true);
                        // The slot keeps its index and takes the new card, which is saved at once.
                        BasePrefData<PrepareWarData>.Instance.SetDataAndSave(prepareCardData.Index, cardId);
                        cardItem.dataId = cardId;
                        cardItem.SetData();

                        for (int j=0;j< GoToWarCards.Items.Count; j++)
                        {
                            GoToWarCards.Items[j].StopShake();
                        }

                        // The grid item now shows the card that was removed from the slot and goes
                        // back to the grid.
                        srcCardItem.dataId = removeId;
                        srcCardItem.SetData();
                        srcCardItem.transform.SetParent(gridActive);
                    });

                    // The UI is restored when a slot is tapped, without waiting for the fly tween.
                    Actives.DOFade(1, 0.3f);
                    btnSort.gameObject.SetActive(true);
                    BtnRoot.gameObject.SetActive(true);
                    TxtCloneTip.gameObject.SetActive(false);
                });
            }
        }
    }
}
