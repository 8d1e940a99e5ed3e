using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists every monster in the table as a card at the requested star, built from a pooled item
/// prefab.
/// </summary>
public class FightTestSelectCardPanel : MonoBehaviour
{
    public GameObject CloseBtn;
    public Transform Content;
    GameobjectPool pool;

    protected List<BaseCardItem> items = new List<BaseCardItem>();
    protected List<FightUnit> fightUnits = new List<FightUnit>();

    protected System.Action<BaseCardItem> itemClickCallback;
    public void Open(UnitType unitType, int star, System.Action<BaseCardItem> itemClickCallback)
    {
        // Init must run before FillGridData, because it creates the pool.
        this.Init();
        this.gameObject.SetActive(true);
        this.itemClickCallback = itemClickCallback;
        // Rebuilt on every Open, so a new star value applies to all cards.
        fightUnits.Clear();
        List<MonsterData> monsters = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.refList;
        for (int i = 0; i < monsters.Count; i++)
        {
            FightUnit fightUnit = new FightUnit(monsters[i].ID, star, monsters[i].InitialLevel, CardType.Monster);
            fightUnits.Add(fightUnit);
        }
        FillGridData();
    }
    void FillGridData()
    {
        // Earlier cards go back to the pool before new ones are drawn, so repeated opens do not
        // pile up children.
        PoolClear();
        for (int i = 0; i < fightUnits.Count; i++)
        {
            BaseCardItemGlobal item = pool.GetObject().GetComponent<BaseCardItemGlobal>();
            item.SetData(fightUnits[i], ItemOnClick, item, this.transform.parent, 0.7f);
            item.transform.SetParent(Content);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            this.items.Add(item);
        }
    }
    void PoolClear()
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] != null)
            {
                pool.AddPool(items[i].gameObject);
                // Runs after the item is already back in the pool.
                items[i].OnClose();
            }
        }
        items.Clear();
    }

    private void ItemOnClick(object data)
    {
        if (this.itemClickCallback != null)
            this.itemClickCallback(data as BaseCardItem);
    }

    bool inited;

    public void Init()
    {
        // The prefab copy and the close handler are set up once, on the first Open.
        if (this.inited)
            return;
        this.inited = true;

        // A hidden instance under this panel serves as the pool template, so the loaded asset
        // itself is never changed.
        GameObject ItemPrefab = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/UI/BaseCardItemGlobal"));
        ItemPrefab.transform.SetParent(transform);
        ItemPrefab.SetActive(false);
        pool = new GameobjectPool(ItemPrefab);
        CommonFunction.SetButtonClick(CloseBtn, Invoke_Close);
    }
    void Invoke_Close(object obj)
    {
        this.gameObject.SetActive(false);
    }
}
