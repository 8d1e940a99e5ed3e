using System;
using System.Collections.Generic;
using DG.Tweening;
using SuperScrollView;
using UnityEngine;

/// <summary>
/// Chapter select window; while it is open it blocks map input and pauses the map role.
/// </summary>
public class WndSelectLevel : BaseWndSingleton<WndSelectLevel, WndSelectLevelMono>
{
    public static int CurrentLevel { get; set; }
    public bool RoleIsPause = false;

    public override void OnInit(WndSelectLevelMono _T2)
    {
        base.OnInit(_T2);
        // CurrentLevel is static, so every init resets it for all users.
        CurrentLevel = 0;
        mono.btnClose.SetClickEvent(OnClose);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        GameControl.Instance.BanMapOperating = true;
        if (MapManager.Instance != null && MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
        {
            // The role's earlier pause state is saved here so OnClose restores it instead of
            // always resuming.
            RoleIsPause = MapManager.Instance.MapRoleCtrl.Role.IsPause;
            MapManager.Instance.MapRoleCtrl.Role.PauseGoTo();
        }
        GameConfig.Instance.TestChapter();
        CommonFunction.SetTxt(mono.txtClose, 2044);
        SingletonManager.Ins.SetBlur(true);
        MgrMainUI.Ins.SetTopPanelEnable(false);
        levels = BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.refList;

        // Rows are created lazily by OnGetItemByIndex as they scroll into view.
        mono.LoopListView.InitListView(levels.Count, OnGetItemByIndex);

        // Scrolls to the highest reached chapter. If no level matches, FindIndex gives -1.
        int index = levels.FindIndex(i => i.Level == BasePrefData<MapRoleData>.Instance.GetMaxChapterId());
        mono.LoopListView.MovePanelToItemIndex(index, 0);
        Messenger.Broadcast("OPEN_WND_SELECT_LEVEL");
    }
    protected override void AddListener()
    {
        base.AddListener();
    }

    protected override void RemoveListener()
    {
        base.RemoveListener();
    }

    private List<LevelConfigData> levels;
    private LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
    {
        // The list view can ask for indexes outside the data; returning null tells it there is no
        // item there.
        if (index < 0 || index >= levels.Count)
        {
            return null;
        }
        LevelConfigData itemData = levels[index];

        LoopListViewItem2 item = listView.NewListViewItem(listView.ItemPrefabDataList[0].mItemPrefab.name);

        WndItemCharpterMono itemScript = item.GetComponent<WndItemCharpterMono>();
        // The level number is passed as the click argument and looked up again on click, so the
        // level in the config is used.
        itemScript.btnEnter.SetClickEvent(CharpterEnterOnClick, itemData.Level);

        itemScript.SetData(itemData);
        return item;
    }
    #region Private
    private void CharpterEnterOnClick(object obj)
    {
        LevelConfigData frist = BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.Get((int)obj);

        // Energy is checked first, then the player confirms, and only after that does the window
        // close and the chapter load.
        CommonFunction.ProcessingPlayerEnergy(frist.EnergyCost, false, Vector3.zero, () =>
        {
            string str = string.Format(BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(800016), frist.LocalName);
            BaseWndSingleton<WndNewConfirmation, WndNewConfirmationMono>.Instance.Show(str, new Callback(() =>
            {
                OnClose();
                GameControl.Instance.MapToChapter(frist.Level);
            }));
        });
    }
    #endregion Private

    /// <summary>
    /// Undoes everything OnOpen set: map input, role pause, blur and the top panel.
    /// </summary>
    public override void OnClose()
    {
        base.OnClose();
        GameControl.Instance.BanMapOperating = false;
        if (MapManager.Instance != null && MapManager.Instance.MapRoleCtrl != null && MapManager.Instance.MapRoleCtrl.Role != null)
        {
            MapManager.Instance.MapRoleCtrl.Role.UpdateGoToState(RoleIsPause);
        }
        SingletonManager.Ins.SetBlur(false);
        MgrMainUI.Ins.SetTopPanelEnable(true);
        Messenger.Broadcast("CLOSE_WND_SELECT_LEVEL");
    }
}
