using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists every living card, both on the grid and in the bag, from pooled items, and blocks map
/// input while open.
/// </summary>
public class AllAliveCardPanel : MonoBehaviour
{
    private GameobjectPool poolMonster;
    private GameobjectPool poolSkill;

    public ScrollViewOptimizer ScrollViewOptimizer;

    public ScrollRect gridView;
    public GridLayoutGroup Grid;
    public RectTransform ViewPort;
    public GameObject CloseBtn;

    private bool inited = false;
    private float cardItemScale;

    public static AllAliveCardPanel Instance;
    protected System.Action openCallback;

    protected bool opening;
    protected float openTiming;
    /// <summary>
    /// The role's pause state from before opening, restored on close or destroy.
    /// </summary>
    protected bool RoleIsPause;
    private bool isOpen;
    protected GameObject upgradeFx;
    protected bool playingUpgradeFx;
    protected float playingUpgradeFxTiming;
    protected System.Action playUpgradeFxCallback;
    
    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        // Releases the map lock even when the panel is destroyed without OnClose running.
        GameControl.Instance.BanMapOperating = false;
        if (MapManager.Instance != null && MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
        {
            MapManager.Instance.MapRoleCtrl.Role.UpdateGoToState(RoleIsPause);
        }
    }

    /// <summary>
    /// Runs once; later calls keep the first scale and spacing. The spacing sets the grid cell
    /// width.
    /// </summary>
    public void Init(float cardItemScale = 0.7f, float cardItemJianJu = 127f)
    {
        if (inited == true)
            return;

        inited = true;

        if (CloseBtn != null)
            CommonFunction.SetButtonClick(CloseBtn, this.Invoke_Close);

        this.cardItemScale = cardItemScale;

        Grid.cellSize = new Vector2(cardItemJianJu, Grid.cellSize.y);

        // Hidden templates that the pools clone; each is parented under the panel so it lives and
        // dies with it.
        GameObject itemMonster = Object.Instantiate(Loader.Get<GameObject>("Prefab/UI/CardItemMonster2"));
        itemMonster.transform.SetParent(transform);
        itemMonster.SetActive(false);
        GameObject itemSkill = Object.Instantiate(Loader.Get<GameObject>("Prefab/UI/CardItemSkill2"));
        itemSkill.transform.SetParent(transform);
        itemSkill.SetActive(false);

        poolMonster = new GameobjectPool(itemMonster);
        poolSkill = new GameobjectPool(itemSkill);
    }

    public void OnOpen(System.Action openCallback = null)
    {
        if (MapManager.Instance != null && MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
        {
            // The pause state is saved before forcing a pause so the role can return to it
            // exactly; a second open while open keeps the state saved by the first.
            if (!isOpen)
            {
                RoleIsPause = MapManager.Instance.MapRoleCtrl.Role.IsPause;
            }
            MapManager.Instance.MapRoleCtrl.Role.PauseGoTo();
        }
        isOpen = true;

        this.openCallback = openCallback;
        GameControl.Instance.BanMapOperating = true;

        gameObject.SetActive(true);
        if (upgradeFx != null)
        {
            upgradeFx.gameObject.SetActive(false);
        }
        StopUpgradeFx();

        Refresh();

        // For 0.4 s after opening, closing is ignored and openCallback is still pending.
        opening = true;
        openTiming = 0;
    }

    private void OpenLogic()
    {
        if (opening == false)
            return;

        openTiming += Time.deltaTime;
        if (openTiming >= 0.4f)
        {
            OnOpenOver();
        }
    }

    private void OnOpenOver()
    {
        if (this.openCallback != null)
            this.openCallback.Invoke();
        opening = false;
    }

    public void OnClose()
    {
        isOpen = false;
        gameObject.SetActive(false);

        for (int i = 0; i < items.Count; i++)
        {
            // Items go back to the pool matching their card type; a type that is neither is only
            // closed.
            if (items[i] != null)
            {
                if (items[i].Unit.CardType == CardType.Monster)
                {
                    poolMonster.AddPool(items[i].gameObject);
                }
                else if (items[i].Unit.CardType == CardType.Skill)
                {
                    poolSkill.AddPool(items[i].gameObject);
                }
                items[i].OnClose();
            }
        }

        items.Clear();

        GameControl.Instance.BanMapOperating = false;
        if (MapManager.Instance != null && MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
        {
            MapManager.Instance.MapRoleCtrl.Role.UpdateGoToState(RoleIsPause);
        }

        GuideManager.Instance.TriggerLargeGuide(304, false);
    }

    public List<BaseEasyCardItem> items = new List<BaseEasyCardItem>();
    private Dictionary<AliveUnitType, List<FightUnit>> unitDict = new Dictionary<AliveUnitType, List<FightUnit>>();
    private List<FightUnit> units = new List<FightUnit>();
    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        StopUpgradeFx();
        unitDict.Clear();
        units.Clear();
        // The grid units come first, then the bag, and items are built in that order.
        unitDict.Add(AliveUnitType.InGrid, new List<FightUnit>());
        for (int i = 0; i < BasePrefData<FightData>.Instance.Units.Count; i++)
        {
            unitDict[AliveUnitType.InGrid].Add(BasePrefData<FightData>.Instance.Units[i]);
            units.Add(BasePrefData<FightData>.Instance.Units[i]);
        }
        unitDict.Add(AliveUnitType.InBag, new List<FightUnit>());
        for (int i = 0; i < BasePrefData<FightData>.Instance.UnitBag.Count; i++)
        {
            unitDict[AliveUnitType.InBag].Add(BasePrefData<FightData>.Instance.UnitBag[i]);
            units.Add(BasePrefData<FightData>.Instance.UnitBag[i]);
        }
        // Old items are returned to the pools before rebuilding so the GameObjects get reused.
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Unit.CardType == CardType.Monster)
            {
                poolMonster.AddPool(items[i].gameObject);
            }
            else if (items[i].Unit.CardType == CardType.Skill)
            {
                poolSkill.AddPool(items[i].gameObject);
            }
            items[i].OnClose();
        }
        items.Clear();
        for (int i = 0; i < units.Count; i++)
        {
            AddItem(units[i]);
        }

        var gos = new List<GameObject>();
        var goRoots = new List<GameObject>();
        for (int i = 0; i < items.Count; i++)
        {
            gos.Add(items[i].gameObject);
            goRoots.Add(items[i].Root);
        }
        // The optimizer is given the item objects together with their roots, in the same order.
        if (this.ScrollViewOptimizer != null)
        {
            this.ScrollViewOptimizer.Init(gos, goRoots);
        }
    }

    public void RefreshByResult(int result,FightUnit changedUnit)
    {
        // Result 0 rebuilds the list and flies the changed card from the clicked model's screen
        // spot back to its slot. The 0.1 s delay lets the rebuilt layout settle before the start
        // point is measured.
        if (result == 0)
        {
            Refresh();
            var item = FindItemByUId(changedUnit.UId);
            // Hidden until the delayed fly-in, so the card does not show in its slot first.
            item.Offset.SetActive(false);
            Valnotia.Timer.TimerManager.Instance.Excute(0.1f, () =>
            {
                item.Offset.SetActive(true);
                Vector2 local = Vector2.zero;
                var UICamera = GameObject.FindGameObjectWithTag("UI").GetComponent<Camera>();
                var worldPos =  UICamera.WorldToScreenPoint(GameModel.Instance.ClickModelPos);
                RectTransformUtility.ScreenPointToLocalPointInRectangle((item.Root.transform as RectTransform), worldPos, UICamera, out local);
                item.Root.transform.localPosition = local;
                // cardItemScale doubles as the move duration in seconds.
                item.Root.transform.DOLocalMove(Vector3.zero,cardItemScale).OnComplete(()=>{
                });
                if (upgradeFx != null)
                {
                    upgradeFx.gameObject.SetActive(false);
                }
            });
        }
        else if (result == 1)
        {
            // The other results upgrade the card currently one star below the new star. Example: a
            // new star of 3 looks for the 2-star card and, since 3-2 is 1, also removes the 1-star
            // copy.
            var item = FindItemByIdAndStar(changedUnit.Id,changedUnit.Star-1);
            if (item != null)
            {
                if (changedUnit.Star-2 == 1)
                {
                    var item2 = FindItemByIdAndStar(changedUnit.Id,1);
                    if (item2 != null)
                    {
                        RemoveItem(item2);
                    }
                }
                SlideTo(item,()=>{
                    PlayUpgradeFx(item.transform,()=>{
                        item.SetData(changedUnit, null,null,transform,cardItemScale);
                    });
                });
            }
        }
        else if (result == 2)
        {
            var item = FindItemByIdAndStar(changedUnit.Id,changedUnit.Star-1);
            if (item != null)
            {
                if (changedUnit.Star-2 == 1)
                {
                    var item2 = FindItemByIdAndStar(changedUnit.Id,1);
                    if (item2 != null)
                    {
                        RemoveItem(item2);
                    }
                }
                SlideTo(item,()=>{
                    PlayUpgradeFx(item.transform,()=>{
                        item.SetData(changedUnit, null,null,transform,cardItemScale);
                    });
                });
            }
        }
        else if (result == 3)
        {
            var item = FindItemByIdAndStar(changedUnit.Id,changedUnit.Star-1);
            if (item != null)
            {
                SlideTo(item,()=>{
                    PlayUpgradeFx(item.transform,()=>{
                        item.SetData(changedUnit, null,null,transform,cardItemScale);
                    });
                });
            }
        }
        else if (result == 4)
        {
            // Result 4 removes the copy two stars below and upgrades the one a star below.
            var item = FindItemByIdAndStar(changedUnit.Id,changedUnit.Star-2);
            RemoveItem(item);
            var item2 = FindItemByIdAndStar(changedUnit.Id,changedUnit.Star-1);
            if (item2 != null)
            {
                SlideTo(item2,()=>{
                    PlayUpgradeFx(item2.transform,()=>{
                        item2.SetData(changedUnit, null,null,transform,cardItemScale);
                    });
                });
            }
        }
    }

    public void AddItem(FightUnit unit)
    {
        GameObject itemGo = null;
        if (unit.CardType == CardType.Monster)
        {
            itemGo = poolMonster.GetObject();
        }
        else if (unit.CardType == CardType.Skill)
        {
            itemGo = poolSkill.GetObject();
        }
        BaseEasyCardItem item = itemGo.GetComponent<BaseEasyCardItem>();
        item.SetData(unit, null,null,transform,cardItemScale);
        item.transform.SetParent(Grid.transform);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        items.Add(item);
    }

    /// <summary>
    /// 移除表现
    /// </summary>
    public void RemoveItem(BaseEasyCardItem item)
    {
        if (item == null)
            return;

        if (item.Unit.CardType == CardType.Monster)
        {
            poolMonster.AddPool(item.gameObject);
        }
        if (item.Unit.CardType == CardType.Skill)
        {
            poolSkill.AddPool(item.gameObject);
        }
        item.OnClose();
        items.Remove(item);
    }

    public BaseEasyCardItem FindItemByUId(int uid)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Unit.UId == uid)
                return items[i];
        }
        return null;
    }

    public BaseEasyCardItem FindItemByIdAndStar(int id,int star)
    {
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Unit.Id == id)
            {
                // A star of -1 matches any star; otherwise the first item with the id and exact
                // star wins.
                if (items[i].Unit.Star == star || star == -1)
                {
                    return items[i];
                }
            }
        }
        return null;
    }

    public void SlideTo(BaseEasyCardItem item, TweenCallback callback)
    {
        // Scrolls the item to the centre over 0.2 s, then calls back.
        CommonFunction.CenterOnItem((item.transform as RectTransform), gridView, ViewPort, Grid.transform as RectTransform, 0.2f, callback, Ease.Linear);
    }

    private void Update()
    {
        // The lock is reasserted every frame while the panel is active, so other code cannot clear
        // it while it shows.
        GameControl.Instance.BanMapOperating = true;
        PlayeringUpdadeFx();
        OpenLogic();
    }


    /// <summary>
    /// 播放UpgradeFx
    /// </summary>
    public void PlayUpgradeFx(Transform parent, System.Action callback)
    {
        playingUpgradeFxTiming = 0;
        playUpgradeFxCallback = callback;
        playingUpgradeFx = true;
        // Only one effect instance exists; starting a new one moves it and replaces any pending
        // callback.
        GetUpgradeFx(parent).gameObject.SetActive(true);
    }

    public void PlayUpgradeFx(int cardId,int star, System.Action callback)
    {
        var item = FindItemByIdAndStar(cardId,star);
        if (item != null)
        {
            PlayUpgradeFx(item.transform, callback);
        }
        else
        {
            // A card the closed panel does not show is upgraded without the effect.
            callback();
        }
    }

    public void EndUpgradeFx()
    {
        // The callback is run before the state is cleared, so a callback that starts a new effect
        // then sees that effect cut off by the clearing lines.
        if(this.playUpgradeFxCallback != null)
        {
            this.playUpgradeFxCallback();
        }
        playingUpgradeFx = false;
        playUpgradeFxCallback = null;
    }

    public void StopUpgradeFx()
    {
        playingUpgradeFxTiming = 0;
        playingUpgradeFx = false;
        playUpgradeFxCallback = null;

        if (upgradeFx != null)
        {
            upgradeFx.gameObject.SetActive(false);
        }
    }

    public void PlayeringUpdadeFx()
    {
        if (playingUpgradeFx == true)
        {
            playingUpgradeFxTiming += Time.deltaTime;
            // The effect counts as finished after 0.7 s, and its callback runs then.
            if (playingUpgradeFxTiming >= 0.7f)
            {
                EndUpgradeFx();
            }
        }
    }

    public GameObject GetUpgradeFx(Transform parent)
    {
        if (upgradeFx == null)
        {
            upgradeFx = Loader.Get<GameObject>("Prefab/UI_CardUp");
            upgradeFx = Object.Instantiate(upgradeFx);
        }
        upgradeFx.transform.SetParent(parent);
        upgradeFx.transform.localScale = Vector3.one;
        upgradeFx.transform.localPosition = Vector3.zero;
        // Toggling it off and on restarts the effect when it is already active.
        upgradeFx.gameObject.SetActive(false);
        upgradeFx.gameObject.SetActive(true);
        return upgradeFx;
    }

    public void RefreshHp()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].SetData(items[i].Unit, null,null,transform,cardItemScale);
        }
    }

    public void PlayFx(string soundName, string fxName)
    {
        // The sound plays once for the whole list, but only when there are items.
        if (items.Count > 0)
        {
            AudioManager.Instance.PlaySound(soundName, false, null);
        }
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Unit.CardType == CardType.Monster)
            {
                items[i].PlayFx(fxName);
            }
        }
    }

    private void Invoke_Close(object obj)
    {
        // Close clicks are ignored during the 0.4 s opening window.
        if (opening)
            return;

        OnClose();
    }

    public void OnAliveCardFire()
    {
        Refresh();
        PlayFx("UISfx_zhaohuan2", "Prefab/Fx/caomeiguaijineng_new");
    }

    public void OnAliveCardLoseHp()
    {
        Refresh();
        PlayFx("65", "Prefab/Fx/Huoyanta_SS");
    }
}
