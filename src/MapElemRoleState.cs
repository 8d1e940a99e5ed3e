using DG.Tweening;
using UnityEngine;

/// <summary>
/// Base for role states, caching the owner as a BaseMapRole.
/// </summary>
public class BaseMapRoleState : BaseState
{
    protected BaseMapRole mapRole;
    public override void Init(IStateObj player, StateControl control)
    {
        base.Init(player, control);
        mapRole = player as BaseMapRole;
    }
    public override void OnEnter(object[] args = null)
    {
        base.OnEnter(args);
    }
}


public class MapRoleStateRun : BaseMapRoleState
{

    private System.Collections.Generic.List<MapElemBaseMono> routeItems = new System.Collections.Generic.List<MapElemBaseMono>();

    private UnityEngine.Vector2Int lastSecondRouteIndex;
    private UnityEngine.Vector2Int lastRouteIndex;
    public override void OnEnter(object[] args = null)
    {
        base.OnEnter(args);
        mapRole.Animator.SetBool("Move", true);
    }
    public override void OnExit(object[] args = null)
    {
        base.OnExit(args);
        mapRole.Animator.SetBool("Move", false);
    }


    public System.Collections.Generic.List<MapElemBaseMono> RouteItems => routeItems;
    public UnityEngine.Vector2Int LastSecondRouteIndex => lastSecondRouteIndex;
    public UnityEngine.Vector2Int LastRouteIndex => lastRouteIndex;

    /// <summary>
    /// 暂停行走
    /// </summary>
    public void PauseGoTo()
    {
        this.mapRole.transform.DOPause();
    }
    /// <summary>
    /// 继续行走
    /// </summary>
    public void ContinueGoTo()
    {
        this.mapRole.transform.DOPlay();
    }
    private MapElemMono goToMono;
    private System.Action goToCompleteCallback;

    private int routeIndex = -1;
    /// <summary>
    /// With penultimate set, the target is made passable only while searching, then restored, so a
    /// blocked tile can be reached and the role stops at the midpoint of the last step.
    /// </summary>
    public bool GoTo(MapElemBaseMono mono, System.Action completeCallback, bool penultimate = false)
    {
        goToCompleteCallback = completeCallback;
        var canPass = mono.canPass();
        if (penultimate)
        {
            mono.setCanPass(true);
        }
        var list = mapRole.Manager.Manager.MapRouteCtrl.searchRoute(mapRole.Manager.Manager.Items.Find(i => i.GetIndex() == mapRole.RolePos).GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono, mono);

        if (penultimate)
        {
            mono.setCanPass(canPass);
        }
        
        if (list == null || list.Count == 0)
        {
            Debug.LogWarning("没有路线可以行走");
            mapRole.StateCtrl.ChangeState(StateType.MapRoleStateIdle);
            return false;
        }

        
        // The search result starts with the role's own tile, so it is skipped; each kept tile
        // costs one energy.
        routeItems.Clear();
        for (int i = 0; i < list.Count; i++)
        {
            if (i > 0)
            {
                routeItems.Add(list[i]);
            }
        }

        // With a one-step route the tile before the target is the role's own tile.
        if (routeItems.Count > 1)
        {
            lastSecondRouteIndex = routeItems[routeItems.Count - 2].Data.Index;
        }
        else
        {
            lastSecondRouteIndex = mapRole.RolePos;
        }
        
        GameControl.Instance.ToBattleLastSecondStep = lastSecondRouteIndex;

        if (routeItems.Count >= 1)
        {
            lastRouteIndex = routeItems[routeItems.Count - 1].Data.Index;
        }

        routeIndex = -1;
        // Route is never empty here, since the check above already caught an empty search result.
        if (routeItems == null || routeItems.Count == 0)
        {
            Debug.LogWarning("没有路线可以行走 直接调用结束函数");
            mapRole.StateCtrl.ChangeState(StateType.MapRoleStateIdle);
            goToCompleteCallback?.Invoke();
            return true;
        }
        // Each step costs one energy; short energy opens the refill window and the role does not
        // move.
        if (routeItems.Count > BasePrefData<PlayerData>.Instance.Energy)
        {
            mapRole.StateCtrl.ChangeState(StateType.MapRoleStateIdle);
            WndUtil.OpenWnd("WndAddEnergy", MgrMainUI.Ins.TopPanel);
            return false;
        }


        mapRole.CostEnergyInRun = routeItems.Count;
        var last = routeItems[routeItems.Count - 1];
        if (penultimate)
        {
           if (routeItems.Count > 1)
            {
                last.UseTempCenterPos = true;
                last.TempCenterPos = (routeItems[routeItems.Count - 2].transform.position + last.transform.position) / 2;
            }
            else
            {
                last.UseTempCenterPos = true;
                last.TempCenterPos = (mapRole.transform.position + last.transform.position) / 2;
            }
        }

        Messenger<Vector2Int>.Broadcast("ROLE_GOTO", mono.Data.Index);
        mapRole.walkSource = AudioManager.Instance.PlaySound("map_walk_cut", true);
        GoToNext();
        return true;
    }
    /// <summary>
    /// Walks one tile per 0.5 s tween and chains through its completion until the route runs out,
    /// then saves position, stops the walk sound and calls back.
    /// </summary>
    private void GoToNext()
    {
        routeIndex++;
        if (routeIndex > routeItems.Count - 1)
        {
            mapRole.StateCtrl.ChangeState(StateType.MapRoleStateIdle);

            BasePrefData<MapRoleData>.Instance.RolePos = goToMono.Data.Index;

            AudioManager.Instance.StopSound(mapRole.walkSource);
            mapRole.walkSource = null;
            goToCompleteCallback?.Invoke();

            return;
        }
        var item = routeItems[routeIndex];
        GoToMono(item, GoToNext);
    }

    public void GoToMono(MapElemMono mono, System.Action completeCallback)
    {
        goToMono = mono;
        var pos = mono.transform.position;

        // The midpoint is used once and then cleared, so later walks to this tile go to its
        // centre.
        if (mono.UseTempCenterPos)
        {
            mono.UseTempCenterPos = false;
            pos = mono.TempCenterPos;
        }


        mapRole.transform.DOMove(pos, 0.5f).SetEase(Ease.Linear).
            OnComplete(() => { completeCallback?.Invoke(); });

        // Faces the tile centre even when stopping at a midpoint.
        mapRole.transform.DORotateQuaternion(Quaternion.LookRotation(mono.transform.position - mapRole.transform.position), 0.15f);
    }
}

public class MapRoleStateIdle : BaseMapRoleState
{
    public override void OnEnter(object[] args = null)
    {
        base.OnEnter(args);

    }
}

public class MapRoleStateAttack : BaseMapRoleState
{
    private float timing = 0;
    private System.Action completeCallback;
    public override void OnEnter(object[] args = null)
    {
        base.OnEnter(args);
        mapRole.Animator.SetBool("Attack", true);
        mapRole.Animator.SetBool("Move", false);
        timing = 0;
        AudioManager.Instance.PlaySound("Horse");
    }
    public override void OnUpdate(float deltaTime)
    {
        base.OnUpdate(deltaTime);
        if (mapRole.IsPause) return;
        // Uses Time.deltaTime, not the passed deltaTime; leaves after 0.85 s of unpaused time, and
        // the callback runs in OnExit.
        timing += Time.deltaTime;
        if (timing >= 0.85f)
        {
            mapRole.StateCtrl.ChangeState(StateType.MapRoleStateIdle);
        }
    }
    public override void OnExit(object[] args = null)
    {
        base.OnExit(args);
        mapRole.Animator.SetBool("Attack", false);
        completeCallback?.Invoke();
    }
    public void SetCompleteCallback(System.Action completeCallback)
    {
        this.completeCallback = completeCallback;
    }
}
