using System.Collections.Generic;
using DG.Tweening;
using Valnotia.Pool;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bottom panel listing the active game events as pooled items, with a tap-to-show tooltip and a
/// button that opens the cemetery window.
/// </summary>
public class BottomExtPanel : MonoBehaviour
{
    public GameObject CloseBtn;
    bool addListener;
    public GameObject BtnCemetery;
    public GameObject Tips;
    public Text TxtTip;
    public GameObject Content;
    protected List<EventUIItem> items = new List<EventUIItem>();
    private bool inited;
    protected GameObjectPool poolClass = new GameObjectPool();
    protected string itemName;
    /// <summary>
    /// The item prefab name is stored on every call, but button wiring runs only once, so calling
    /// Init again never stacks click handlers.
    /// </summary>
    public void Init(string itemName = "EventUIItem")
    {
        this.itemName = itemName;
        if (inited) return;
        inited = true;
        CommonFunction.SetButtonClick(BtnCemetery, Invoke_OpenCemetery);
        if (Tips != null)
        {
            Tips.SetActive(false);
        }
        if (CloseBtn != null)
        {
            CommonFunction.SetButtonClick(CloseBtn, Invoke_Close);
        }
    }
    /// <summary>
    /// Pause state of the map role captured on open, so closing restores it instead of unpausing a
    /// role that was already paused.
    /// </summary>
    public bool RoleIsPause;
    /// <summary>
    /// The addListener flag keeps the cemetery messages from being registered twice when OnOpen
    /// runs again without a close in between.
    /// </summary>
    public void OnOpen()
    {
        bool wasOpen = addListener;
        if (addListener == false)
        {
            Messenger.AddListener("ON_OPEN_WNDCEMETERY", OnOpenWndCemetery);
            Messenger.AddListener("ON_CLOSE_WNDCEMETERY", OnCloseWndCemetery);
            addListener = true;
        }

        // Map input stays banned while the panel is open, and Update keeps setting this every
        // frame.
        GameControl.Instance.BanMapOperating = true;
        if (MapManager.Instance != null && MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
        {
            if (!wasOpen)
            {
                RoleIsPause = MapManager.Instance.MapRoleCtrl.Role.IsPause;
            }
            MapManager.Instance.MapRoleCtrl.Role.PauseGoTo();
        }
        gameObject.SetActive(true);
        RefreshItems();
    }

    public void OnClose()
    {
        if (addListener)
        {
            Messenger.RemoveListener("ON_OPEN_WNDCEMETERY", OnOpenWndCemetery);
            Messenger.RemoveListener("ON_CLOSE_WNDCEMETERY", OnCloseWndCemetery);
            addListener = false;
        }
        GameControl.Instance.BanMapOperating = false;
        if (MapManager.Instance != null && MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
        {
            MapManager.Instance.MapRoleCtrl.Role.UpdateGoToState(RoleIsPause);
        }
        gameObject.SetActive(false);
    }

    void Invoke_OpenCemetery(object obj)
    {
        WndUtil.OpenWnd("WndCemetery", FightSceneUI.Ins.canvas.transform);
        WndCemetery.Instance.SetData(false);
    }

    public void OnOpenWndCemetery()
    {
        BtnCemetery.gameObject.SetActive(false);
    }

    public void OnCloseWndCemetery()
    {
        BtnCemetery.gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        if (addListener)
        {
            Messenger.RemoveListener("ON_OPEN_WNDCEMETERY", OnOpenWndCemetery);
            Messenger.RemoveListener("ON_CLOSE_WNDCEMETERY", OnCloseWndCemetery);
            addListener = false;
        }
        // Leaving the pool alive would leak the spawned items after the panel is gone. Map input
        // is also released here in case the panel is destroyed without OnClose running.
        poolClass.OnShutdown();
        GameControl.Instance.BanMapOperating = false;
        if (MapManager.Instance != null && MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
        {
            MapManager.Instance.MapRoleCtrl.Role.UpdateGoToState(RoleIsPause);
        }
    }

    /// <summary>
    /// Rebuilds the list from scratch. Old items go back to the pool and are reparented to the
    /// panel so they are not left under Content.
    /// </summary>
    public void RefreshItems()
    {
        for (int i = 0; i < items.Count; i++)
        {
            poolClass.UnSpawn("Prefab/UI/" + itemName, items[i].gameObject, false);
            items[i].transform.SetParent(transform);
        }
        items.Clear();
        List<EventUIItemData> nodes = new List<EventUIItemData>();
        for (int i = 0; i < GameEventManager.Instance.Items.Count; i++)
        {
            EventUIItemData item = new EventUIItemData();
            var gameEvent = GameEventManager.Instance.Items[i];
            item.Desc = gameEvent.ToString();
            // IconPath must hold at least two '|' separated parts, passed to SpriteLoader.Load as
            // its first and second arguments. With fewer parts arr[1] throws.
            var arr = gameEvent.Data.IconPath.Split('|');
            item.sprite = SpriteLoader.Load(arr[0], arr[1]);
            nodes.Add(item);
        }
        for (int i = 0; i < nodes.Count; i++)
        {
            EventUIItem item = poolClass.Spawn("Prefab/UI/" + itemName).GetComponent<EventUIItem>();
            item.transform.SetParent(Content.transform);
            item.transform.localScale = Vector3.one;
            // Only z is reset, so a pooled item that kept a stale depth still renders on the
            // canvas plane.
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, 0);
            item.SetData(nodes[i].Desc, nodes[i].sprite, ShowTip);
            items.Add(item);
        }
    }

    public void Update()
    {
        // Any left click hides the tooltip. An item's own click then shows it again through
        // ShowTip.
        if (Input.GetMouseButtonDown(0))
        {
            if (Tips != null && Tips.activeSelf)
            {
                Tips.SetActive(false);
            }
        }
        // Reasserted every frame so other code clearing the flag cannot re-enable map input while
        // the panel is active.
        GameControl.Instance.BanMapOperating = true;
    }

    public void ShowTip(EventUIItem item)
    {
        if (Tips == null) return;
        var desc = item.Desc;
        var pos = item.transform.position;
        Tips.SetActive(true);
        
        if(TxtTip != null){
            TxtTip.text = desc;
        }
        Tips.transform.position = new Vector3(pos.x, pos.y, Tips.transform.position.z);
        // World position is copied first, then the tip is raised 60 local units above the item.
        Tips.transform.localPosition = Tips.transform.localPosition + new Vector3(0, 60, 0);
        // The x position is clamped to [-350, 350] local units, e.g. 420 becomes 350, which keeps
        // the tooltip inside the panel.
        if(Tips.transform.localPosition.x < -350){
           Tips.transform.localPosition = new Vector3(-350, Tips.transform.localPosition.y, Tips.transform.localPosition.z); 
        }
        else if(Tips.transform.localPosition.x > 350 ){
            Tips.transform.localPosition = new Vector3(350, Tips.transform.localPosition.y, Tips.transform.localPosition.z); 
        }
    }

    void Invoke_Close(object obj)
    {
        OnClose();
    }
}
