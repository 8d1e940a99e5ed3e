using UnityEngine;

/// <summary>
/// Owns the map role piece and bridges map tiles to the role's walking and the saved role position.
/// </summary>
public class MapRoleControl
{
    protected MapManager manager;
    public MapManager Manager => manager;
    protected int roleChapter;
    public BaseMapRole Role;

    public void Init(MapManager manager)
    {
        this.manager = manager;
        roleChapter = BasePrefData<MapRoleData>.Instance.RoleChapter;
        CreateRole();
        this.manager.HandlesFogDisplay();
    }
    private void CreateRole()
    {
        // Drop any role left from an earlier map build so only one role exists.
        if (Role != null)
        {
            GameObject.Destroy(Role.gameObject);
        }
        Role = GameObject.Instantiate(Loader.Get<GameObject>("MapElem/MapRole")).GetComponent<BaseMapRole>();
        Role.Init(this);
    }

    /// <summary>
    /// Returns false when no path exists or energy is short; a tile equal to the current position
    /// runs the callback at once with no walk and no energy cost.
    /// </summary>
    public bool GoTo(Vector2Int index, System.Action completeCallback, bool penultimate = false)
    {
        var item = MapManager.Instance.Items.Find(i => i.MapGridData.Index == index);
        var mono = item.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono;
        if (index == Role.RolePos)
        {
            manager.HandlesFogDisplay();
            completeCallback?.Invoke();
            mono.UpdateCanPassFlag();
            BasePrefData<MapRoleData>.Instance.Save();
            return true;
        }
        var b = Role.GoTo(mono, () =>
        {
            if (!manager.MapRoleCtrl.Role.IsRunning())
            {
                manager.RoleWalkLineMono.Stop();
            }
            // 消耗体力
            CommonFunction.ProcessingPlayerEnergy(Role.CostEnergyInRun, false);
            completeCallback?.Invoke();
            mono.UpdateCanPassFlag();
            manager.HandlesFogDisplay();
            Role.RolePos = mono.Data.Index;
            BasePrefData<MapRoleData>.Instance.Save();
        }, penultimate);

        if (b)
        {
            Manager.RoleWalkLineMono.Play(GameControl.Instance.GetPossList(mono, true), BasePrefData<PlayerData>.Instance.Energy, 0);
            return b;
        }
        else
        {
            if (!manager.MapRoleCtrl.Role.IsRunning())
            {
                manager.RoleWalkLineMono.Stop(false);
            }
            return b;
        }
    }


}
