using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// This is the per-type behaviour for an event tile. SetData must run before GetModelPath or the
/// tap handler, because both read the stored manager.
/// </summary>
public class MapElemEventBase
{
    protected MapElemEventMono manager;
    public int Descript;

    public virtual void SetData(MapElemEventMono manager)
    {
        this.manager = manager;
    }

    public virtual string GetModelPath()
    {
        return "";
    }

    public virtual void ModelOperate()
    {
    }

    /// <summary>
    /// This is passed through to the game-event and gear reward calls.
    /// </summary>
    public bool PaoPaoTalk = true;

    public virtual void ExcuteByMouseDown()
    {
    }
}

public class MapElemEventMonster : MapElemEventBase
{
    public override void SetData(MapElemEventMono manager)
    {
        Descript = 700122;
        base.SetData(manager);
        // Only the first monster entry of the grid is used, both for the model and for the fight.
        monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(manager.Manager
            .MapGridData.Monster.Datas[0].Id);
    }

    private MonsterData monsterData;

    public override string GetModelPath()
    {
        return "Model_L/" + monsterData.ResName;
    }

    public override void ModelOperate()
    {
        base.ModelOperate();
        if (manager.Model != null)
        {
            var u = manager.Model.GetComponent<Unit>();
            if (u != null)
            {
                u.DisableUnit();
                u.enabled = false;
                u.RefreshMaterial(UnitType.Enemy);
            }

            manager.Model.transform.localEulerAngles = new Vector3(0, 180, 0);
            // Scale is 4 divided by the monster's Height, so tall models shrink to a common size:
            // Height 8 gives 0.5, Height 2 gives 2. A Height of 0 gives an infinite scale rather
            // than an exception, because the divisor is cast to float.
            var s = 4 / (float)monsterData.Height;
            manager.Model.transform.localScale = new Vector3(s, s, s);
            // Skipped when the Unit component is absent, since the tinting below needs a Unit.
            // Active tiles show white, inactive ones a dimmed gray
            // of 180/255.
            if (u == null) return;
            if (manager.Manager.MapGridData.Base.Active)
                u.SetMaterialColor(Color.white);
            else
                u.SetMaterialColor(new Color32(180, 180, 180, 255));
        }
    }

    public override void ExcuteByMouseDown()
    {
        base.ExcuteByMouseDown();
        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index,
            () =>
            {
                // The hero's saved position is set before the fight window opens, so the fight
                // resumes from the step before the tile. Input stays banned until the window's
                // close callback clears it.
                BasePrefData<MapRoleData>.Instance.RolePos = GameControl.Instance.ToBattleLastSecondStep;
                GameControl.Instance.BanMapOperating = true;
                // The attack animation finishes before the reward window opens. Rewards are built
                // from the saved chapter and this tile's index.
                MapManager.Instance.MapRoleCtrl.Role.PlayAttack(() =>
                {
                    WndUtil.OpenWnd("WndPopMonster", BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono
                        .transform);
                    var rewardDatas =
                        GameControl.Instance.CreateRewardDatas(BasePrefData<MapRoleData>.Instance.RoleChapter,
                            manager.Data.Index);
                    // The false flag is the only difference from the boss path, which passes true.
                    BaseWndSingleton<WndPopMonster, WndPopMonsterMono>.Instance.SetData(rewardDatas,
                        manager.Manager.MapGridData.Monster.Datas[0],
                        manager.Data.Index, false, () => { GameControl.Instance.BanMapOperating = false; });
                });
            });
    }
}

public class MapElemEventFriend : MapElemEventBase
{
    public override void SetData(MapElemEventMono manager)
    {
        Descript = 700124;
        // The recruit preview always uses monster id 2, whatever the grid data holds.
        monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(2);
        base.SetData(manager);
    }

    private MonsterData monsterData;

    public override string GetModelPath()
    {
        if (manager.Manager.MapGridData.Base.Active)
            return "MapElem/Map_S_Barracks";
        return "MapElem/Map_S_Barracks" + MapUtil.GrayStr;
    }

    public override void ModelOperate()
    {
        base.ModelOperate();
        if (manager.Model != null)
        {
            var u = manager.Model.GetComponent<Unit>();
            if (u != null)
            {
                u.DisableUnit();
                u.enabled = false;
            }

            manager.Model.transform.localEulerAngles = new Vector3(0, 0, 0);
            manager.Model.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    public override void ExcuteByMouseDown()
    {
        base.ExcuteByMouseDown();
        // The unit is built at tap time, using the player's current card level for that monster.
        var instance = new FightUnit(monsterData.ID, 1,
            BasePrefData<CardData>.Instance.Get(monsterData.ID).Lv, CardType.Monster);
        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index, () =>
        {
            BasePrefData<MapRoleData>.Instance.RolePos = GameControl.Instance.ToBattleLastSecondStep;
            GameControl.Instance.BanMapOperating = true;
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.SelectCardPanel.OnOpen(() =>
            {
                GameControl.Instance.BanMapOperating = false;
                MapManager.Instance.MapRoleCtrl.Role.Refresh();
                // The tile's event is removed before the second GoTo. This lets the hero step onto
                // the cleared tile and unlock its neighbours.
                manager.RemoveSelf();
                MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index,
                    () => { MapManager.Instance.UnlockMapElm(manager.Data.Index); }, false);
            });
        });
    }
}

public class MapElemEventBoss : MapElemEventBase
{
    public override void SetData(MapElemEventMono manager)
    {
        Descript = 700123;
        base.SetData(manager);
        monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(manager.Manager
            .MapGridData.Monster.Datas[0].Id);
    }

    private MonsterData monsterData;

    public override string GetModelPath()
    {
        return "Model_L/" + monsterData.ResName;
    }

    public override void ModelOperate()
    {
        base.ModelOperate();
        if (manager.Model != null)
        {
            var u = manager.Model.GetComponent<Unit>();
            if (u != null)
            {
                u.DisableUnit();
                u.enabled = false;
                u.RefreshMaterial(UnitType.Enemy);
            }

            manager.Model.transform.localEulerAngles = new Vector3(0, 180, 0);
            var s = 4 / (float)monsterData.Height;
            manager.Model.transform.localScale = new Vector3(s, s, s);
        }
    }

    public override void ExcuteByMouseDown()
    {
        base.ExcuteByMouseDown();
        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index,
            () =>
            {
                BasePrefData<MapRoleData>.Instance.RolePos = GameControl.Instance.ToBattleLastSecondStep;
                GameControl.Instance.BanMapOperating = true;
                MapManager.Instance.MapRoleCtrl.Role.PlayAttack(() =>
                {
                    WndUtil.OpenWnd("WndPopMonster", BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono
                        .transform);
                    var rewardDatas =
                        GameControl.Instance.CreateRewardDatas(BasePrefData<MapRoleData>.Instance.RoleChapter,
                            manager.Data.Index);
                    BaseWndSingleton<WndPopMonster, WndPopMonsterMono>.Instance.SetData(rewardDatas,
                        manager.Manager.MapGridData.Monster.Datas[0],
                        manager.Data.Index, true, () => { GameControl.Instance.BanMapOperating = false; });
                });
            });
    }
}

public class MapElemEventHotSpring : MapElemEventBase
{
    public override void SetData(MapElemEventMono manager)
    {
        Descript = 700125;
        base.SetData(manager);
    }

    public override string GetModelPath()
    {
        if (manager.Manager.MapGridData.Base.Active)
            return "MapElem/MapElemHotSpring";
        return "MapElem/MapElemHotSpring" + MapUtil.GrayStr;
    }

    public override void ExcuteByMouseDown()
    {
        (manager.Manager.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).setCanPass(true);

        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index,
            () =>
            {
                GameControl.Instance.BanMapOperating = true;
                // The event is removed on arrival, before the window opens, so a second tap cannot
                // trigger it again.
                manager.RemoveSelf();
                WndUtil.OpenWnd("WndFire", BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.transform);
                BaseWndSingleton<WndFire, WndFireMono>.Instance.SetData(
                    () =>
                    {
                        GameControl.Instance.BanMapOperating = false;
                        MapManager.Instance.MapRoleCtrl.Role.Refresh();
                    });
            }, false);
    }
}

public class MapElemEventWish : MapElemEventBase
{
    public override void SetData(MapElemEventMono manager)
    {
        Descript = 700126;
        base.SetData(manager);
    }

    public override string GetModelPath()
    {
        if (manager.Manager.MapGridData.Base.Active)
            return "MapElem/MapElemEventWish";
        return "MapElem/MapElemEventWish" + MapUtil.GrayStr;
    }

    public override void ExcuteByMouseDown()
    {
        (manager.Manager.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).setCanPass(true);

        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index,
            () =>
            {
                manager.RemoveSelf();
                GameControl.Instance.BanMapOperating = true;
                GameControl.Instance.OpenAndRandomGameEvent(PaoPaoTalk, Descript, () =>
                {
                    GameControl.Instance.BanMapOperating = false;
                    MapManager.Instance.MapRoleCtrl.Role.Refresh();
                }, BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.transform);
            }, false);
    }
}

public class MapElemEventGold : MapElemEventBase
{
    public override void SetData(MapElemEventMono manager)
    {
        Descript = 700127;
        base.SetData(manager);
    }

    public override string GetModelPath()
    {
        if (manager.Manager.MapGridData.Base.Active)
            return "MapElem/MapElemEventGold";
        return "MapElem/MapElemEventGold" + MapUtil.GrayStr;
    }

    public override void ExcuteByMouseDown()
    {
        (manager.Manager.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).setCanPass(true);

        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index,
            () =>
            {
                manager.RemoveSelf();
                // This converts the tile's world position into a canvas position. A temporary
                // child of the canvas parent then turns that local point back into a world point
                // for the reward fly-in effect. The helper object is destroyed on the same frame.
                var pos = CommonFunction.WorldPointToUIPoint(MgrMainUI.Ins.transform.parent
                        .GetComponent<Canvas>(),
                    manager.transform.position);
                var go = new GameObject("test");
                go.transform.SetParent(MgrMainUI.Ins.transform.parent);
                go.transform.localPosition = pos;
                pos = go.transform.position;
                GameObject.Destroy(go.gameObject);
                // P2 holds the amount to grant for this tile.
                CommonFunction.ProcessingPlayerGold(manager.Data.P2, true, pos);
                MapManager.Instance.MapRoleCtrl.Role.Refresh();
            }, false);
    }
}

public class MapElemEventDiamond : MapElemEventBase
{
    public override void SetData(MapElemEventMono manager)
    {
        Descript = 700128;
        base.SetData(manager);
    }

    public override string GetModelPath()
    {
        if (manager.Manager.MapGridData.Base.Active)
            return "MapElem/MapElemEventDiamond";
        return "MapElem/MapElemEventDiamond" + MapUtil.GrayStr;
    }

    public override void ExcuteByMouseDown()
    {
        (manager.Manager.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).setCanPass(true);

        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index,
            () =>
            {
                manager.RemoveSelf();
                var pos = CommonFunction.WorldPointToUIPoint(MgrMainUI.Ins.transform.parent
                        .GetComponent<Canvas>(),
                    manager.transform.position);
                var go = new GameObject("test");
                go.transform.SetParent(MgrMainUI.Ins.transform.parent);
                go.transform.localPosition = pos;
                pos = go.transform.position;
                GameObject.Destroy(go.gameObject);
                // P2 holds the amount to grant, as on the gold tile.
                CommonFunction.ProcessingPlayerCT(manager.Data.P2, true, pos);
                MapManager.Instance.MapRoleCtrl.Role.Refresh();
            }, false);
    }
}

public class MapElemEventEnergy : MapElemEventBase
{
    public override void SetData(MapElemEventMono manager)
    {
        Descript = 700129;
        base.SetData(manager);
    }

    public override string GetModelPath()
    {
        if (manager.Manager.MapGridData.Base.Active)
            return "MapElem/MapElemEventEnergy";
        return "MapElem/MapElemEventEnergy" + MapUtil.GrayStr;
    }

    public override void ExcuteByMouseDown()
    {
        (manager.Manager.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).setCanPass(true);

        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index,
            () =>
            {
                manager.RemoveSelf();
                var pos = CommonFunction.WorldPointToUIPoint(MgrMainUI.Ins.transform.parent
                        .GetComponent<Canvas>(),
                    manager.transform.position);
                var go = new GameObject("test");
                go.transform.SetParent(MgrMainUI.Ins.transform.parent);
                go.transform.localPosition = pos;
                pos = go.transform.position;
                GameObject.Destroy(go.gameObject);
                // P2 holds the amount to grant, as on the gold tile.
                CommonFunction.ProcessingPlayerEnergy(manager.Data.P2, true, pos);
                MapManager.Instance.MapRoleCtrl.Role.Refresh();
            }, false);
    }
}

public class MapElemEventEquip : MapElemEventBase
{
    protected FettersConfigData fetterData;

    public override void SetData(MapElemEventMono manager)
    {
        Descript = 700131;
        // The equipment entry is chosen by the event's DFlag, and its Model name picks the prefab.
        fetterData = BaseRefDataSingleton<RefFettersConfigList, FettersConfigData>.Instance.Get(
            manager.EventData.DFlag);
        base.SetData(manager);
    }

    public override string GetModelPath()
    {
        if (manager.Manager.MapGridData.Base.Active)
            return "MapElem/" + fetterData.Model;
        return "MapElem/" + fetterData.Model + MapUtil.GrayStr;
    }

    public override void ExcuteByMouseDown()
    {
        (manager.Manager.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).setCanPass(true);
        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index,
            () =>
            {
                GameControl.Instance.BanMapOperating = true;
                manager.RemoveSelf();
                GameControl.Instance.AddFetterItem(PaoPaoTalk, Descript, fetterData.ID, () =>
                {
                    GameControl.Instance.BanMapOperating = false;
                    MapManager.Instance.MapRoleCtrl.Role.Refresh();
                });
            }, false);
    }
}

public class MapElemEventPort : MapElemEventBase
{
    public override void SetData(MapElemEventMono manager)
    {
        base.SetData(manager);
    }

    public override string GetModelPath()
    {
        return "MapElem/Map_Port_01";
    }

    public override void ExcuteByMouseDown()
    {
        (manager.Manager.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).setCanPass(true);

        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index, () =>
        {
            GameControl.Instance.BanMapOperating = true;
            // The port keeps its event element, and only the chapter transition clears the input
            // ban.
            GameControl.Instance.MapToNextChapter(manager, () => { GameControl.Instance.BanMapOperating = false; });
        }, false);
    }
}

public class MapElemEventChest : MapElemEventBase
{
    public override string GetModelPath()
    {
        if (manager.Manager.MapGridData.Base.Active)
            return "MapElem/Chest";
        return "MapElem/Chest" + MapUtil.GrayStr;
    }

    public override void ExcuteByMouseDown()
    {
        (manager.Manager.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).setCanPass(true);

        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index, () =>
        {
            manager.RemoveSelf();
            GameControl.Instance.BanMapOperating = true;
            // For chests, P2 is the id of the chest config to open.
            var config = BaseRefDataSingleton<RefShopChestConfigList, ShopChestConfigData>.Instance.Get(
                manager.Data.P2);
            MgrMainUI.Ins.ChestOpenPanel.Open(config, config.Mark, () =>
            {
                GameControl.Instance.BanMapOperating = false;
                MapManager.Instance.MapRoleCtrl.Role.Refresh();
            });
        }, false);
    }

    public override void ModelOperate()
    {
        base.ModelOperate();
    }
}

public class MapElemEventRandom : MapElemEventBase
{
    public override string GetModelPath()
    {
        if (manager.Manager.MapGridData.Base.Active)
            return "MapElem/MapElemEventRandom";
        return "MapElem/MapElemEventRandom" + MapUtil.GrayStr;
    }

    public override void ExcuteByMouseDown()
    {
        (manager.Manager.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono).setCanPass(true);

        MapManager.Instance.MapRoleCtrl.GoTo(manager.Data.Index, () =>
        {
            GameControl.Instance.BanMapOperating = true;
            manager.RemoveSelf();
            // The event is removed before the random event panel opens. Input stays banned until
            // the panel's close callback.
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.MapEventPanel.OnOpen(() =>
            {
                GameControl.Instance.BanMapOperating = false;
                MapManager.Instance.MapRoleCtrl.Role.Refresh();
            });
        }, false);
    }

    public override void ModelOperate()
    {
        base.ModelOperate();
    }
}
