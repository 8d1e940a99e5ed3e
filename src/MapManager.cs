using DG.Tweening;
using Valnotia.Pool;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the chapter map from saved progress, drives the drag camera and unlocks tiles after a won
/// battle; reachable through the static Instance.
/// </summary>
public class MapManager : MonoBehaviour
{
    public LevelConfigData LevelConfigData;
    public Transform MapRoot;
    public Camera Camera;
    public RoleWalkLineMono RoleWalkLineMono;
    public bool InitGoGo = false;

    public static MapManager Instance;
    protected Vector2 cameraPosZLimit = Vector2.zero;
    private MapRouteControl mapRouteCtrl;
    public MapRouteControl MapRouteCtrl => mapRouteCtrl;
    private GameObject mapItemPrefab;
    public List<MapItem> Items = new List<MapItem>();
    public MapRoleControl MapRoleCtrl = new MapRoleControl();
    private float SliderSpeed = 0.08f;
    public MaterialPropertyBlock prop;
    public GameObjectPool Pool = new GameObjectPool();
    private void Awake()
    {
        // Only the first instance survives; later copies destroy their own GameObject so Instance
        // keeps pointing at the first.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        prop = new MaterialPropertyBlock();
        Camera = Camera.main;
        Instance = this;
        mapRouteCtrl = new MapRouteControl();
        mapItemPrefab = Loader.Get<GameObject>("MapElem/MapItem");
    }
    private bool inited;
    public void Init()
    {
        // Nothing is built unless InitGoGo is set, and Update calls Init only once, so setting the
        // flag later does not build the map.
        if (!InitGoGo) return;
        RefreshMap();
        InitIntersectPosParam();
    }
    public int TestCreateChapterId = 1;
    public void RefreshMap()
    {
        BasePrefData<ChaptersMapData>.Instance.None();
        // A RoleChapter of zero means no saved progress, so the player starts at chapter 1 and the
        // max chapter is brought up to match.
        if (BasePrefData<MapRoleData>.Instance.RoleChapter == 0)
        {
            BasePrefData<MapRoleData>.Instance.RoleChapter = 1;
            BasePrefData<MapRoleData>.Instance.RoleMaxChapter = BasePrefData<MapRoleData>.Instance.RoleChapter;
        }
        TestCreateChapterId = BasePrefData<MapRoleData>.Instance.RoleChapter;

        Debug.Log("当前章节 : " + TestCreateChapterId);

        // A missing or gridless saved map for the chapter is regenerated from config, and the role
        // is placed on that map's start position before both records are saved.
        if (BasePrefData<ChaptersMapData>.Instance.GetCurMapData() == null||BasePrefData<ChaptersMapData>.Instance.GetCurMapData().Grids.Count==0)
        {
            var mapData= BaseRefDataSingleton<RefMapConfigList, MapConfigData>.Instance.CreateMapData(TestCreateChapterId);
            BasePrefData<MapRoleData>.Instance.RolePos = mapData.InitPos;
            BasePrefData<ChaptersMapData>.Instance.AddMapDataAndSave(mapData);
            Debug.LogWarning("重置地图完成");
          
            BasePrefData<MapRoleData>.Instance.Save();
        }

        CreateMap(TestCreateChapterId);

        if (!BasePrefData<MapRoleData>.Instance.HasPopGoToWarPanel)
        {
            MgrMainUI.Ins.SelectGoToWarPanel.OnOpen();
        }
        
        
        // 更新按钮值
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.UpdateMapBtnValue();
    }
    
    
    private int curShowMapChapter = 1;
    public int CurShowMapChapter => curShowMapChapter;
    void CreateMap( int chapter)
    {
        this.LevelConfigData = BaseRefDataSingleton<RefLevelConfigList, LevelConfigData>.Instance.Get(chapter);
        // Destroy is deferred to the end of the frame, so the children are still counted here and
        // the loop sees every old tile.
        for (int i = 0; i < MapRoot.childCount; i++)
        {
            Destroy(MapRoot.GetChild(i).gameObject);
        }

        Items.Clear();
        
      
        curShowMapChapter = chapter;
        
        // Role creation runs before tiles exist, so its fog refresh walks an empty Items list;
        // tiles, then the route graph, must exist before the role refresh and the victory walk
        // below.
        MapRoleCtrl.Init(this);
        InitModel();
        InitMapRouteCtrl();
        MapRoleCtrl.Role.Refresh();

        // After a won stage the role walks onto the battle tile, its event is removed and the tile
        // and its neighbours unlock; Find returns null if no tile has that index.
        if (GameControl.Instance.BattleResultType == BattleResultType.VictoryStage)
        {
            var item = Items.Find(i => i.GetIndex() == GameControl.Instance.ToBattleNextStep);
            item.RemoveData(MapElemType.MapElemEventData);
            MapRoleCtrl.GoTo(GameControl.Instance.ToBattleNextStep, () =>
            {
                Instance.UnlockMapElm(GameControl.Instance.ToBattleNextStep);
            });
        }

        // Reset so rebuilding the map again does not replay the victory walk.
        GameControl.Instance.BattleResultType = BattleResultType.None;

        SetCamera();
    }
    public void InitModel()
    {
        var mapData = BasePrefData<ChaptersMapData>.Instance.AllMapDatas.Find(o => o.ChapterId == curShowMapChapter);
        for (int i = 0; i < mapData.Grids.Count; i++)
        {
            CreateMapItem(mapData.Grids[i]);
        }
    }

    /// <summary>
    /// Only tiles carrying base data join the route graph; others are ignored by pathfinding and
    /// neighbour lookups.
    /// </summary>
    public void InitMapRouteCtrl()
    {
        List<MapElemBaseMono> listMapElemBaseMono = new List<MapElemBaseMono>();

        for (int i = 0; i < Items.Count; i++)
        {
            var baseEle = Items[i].GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono;

            if (baseEle != null)
            {
                listMapElemBaseMono.Add(baseEle);
            }
        }

        mapRouteCtrl.Init(this, listMapElemBaseMono);
    }
    void Update()
    {
        // Deferred to the first Update so every Awake has already run.
        if (!inited)
        {
            Init();
            inited = true;
        }
    }
    private float intersectPosZ;
    private float intersectPosZParam;
    private void InitIntersectPosParam()
    {
        // Camera height minus half the orthographic size times root 2, e.g. height 30 with size 20
        // gives 30 - 14.14 = 15.86.
        intersectPosZParam = Camera.transform.position.y - Mathf.Sqrt(Mathf.Pow(Camera.orthographicSize / 2, 2) + Mathf.Pow(Camera.orthographicSize / 2, 2));
    }
    private void LateUpdate()
    {
        CameraLogic();
        // Runs after the drag tweens are queued, so the camera never leaves the limits set in
        // SetCamera.
        Camera.transform.localPosition = new Vector3(
            Camera.transform.localPosition.x,
            Camera.transform.localPosition.y,
            Mathf.Clamp(Camera.transform.localPosition.z, cameraPosZLimit.x, cameraPosZLimit.y));
    }
    public void CreateMapItem(MapGridData data)
    {
        var mapItem = Instantiate(mapItemPrefab).GetComponent<MapItem>();
        mapItem.transform.SetParent(MapRoot);
        mapItem.SetData(this, data, false);
        Items.Add(mapItem);
    }
    private float baseSize = 22.6f;
    public void SetCamera()
    {
        // Scales the view for aspect ratio against 16:9; a 16:9 screen keeps baseSize 22.6, and a
        // taller 19.5:9 one gives about 27.5.
        Camera.orthographicSize = (float)Screen.height / Screen.width / 1.777777777f * baseSize;
        float CameraLimitPosZ = (Mathf.Sin(60 * Mathf.Deg2Rad) * MapUtil.MapElemLength * MapUtil.MapScale.y) - 20 - 4.5f;

        // Larger views pull both limits inward by 1.517 per unit of extra size, e.g. size 27.5
        // narrows each side by about 7.4.
        var value = 1.517f * (Camera.orthographicSize - baseSize);
        cameraPosZLimit.x = -11.5f + value;
        cameraPosZLimit.y = CameraLimitPosZ - 47 - value + 1.3f;

        // A saved z of zero counts as no saved position, so a camera that was really at z = 0 gets
        // recentred on the role.
        if (GameControl.Instance.OldMapCameraPos != 0)
        {
            Camera.transform.localPosition = new Vector3((MapUtil.MapScale.x / 2) * MapUtil.MapElemLength,
                Camera.transform.localPosition.y,
                GameControl.Instance.OldMapCameraPos);
        }
        else
        {
            Camera.transform.localPosition = new Vector3(
               (MapUtil.MapScale.x / 2) * MapUtil.MapElemLength,
               Camera.transform.localPosition.y,
               MapRoleCtrl.Role.transform.localPosition.z - Camera.transform.localPosition.y);
        }

    }

    public void CameraLogic()
    {
        if (Camera == null) return;
        if (GameControl.Instance.BanMapOperating) return;
        if (GameControl.Instance.BanMapSliding) return;

        // Drag on screen y turns into camera z: each held frame moves by the mouse delta times
        // SliderSpeed, and release adds twice the last frame's step as a coast.
        if (Input.GetMouseButtonDown(0))
        {
            sliderPos = Input.mousePosition.y;
            offset = 0;
        }
        else if (Input.GetMouseButton(0))
        {
            offset = (Input.mousePosition.y - sliderPos) * SliderSpeed;
            Camera.transform.DOLocalMoveZ(Camera.transform.localPosition.z - offset, 0.1f);
            sliderPos = Input.mousePosition.y;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Camera.transform.DOLocalMoveZ(Camera.transform.localPosition.z - offset * 2, 0.2f);
        }
    }

    private float sliderPos = 0;
    private float offset = 0;

    /// <summary>
    /// Activates the given tile and all its grid neighbours, refreshing only those that change;
    /// throws if no tile has that index.
    /// </summary>
    public void UnlockMapElm(Vector2Int orcIndex)
    {
        var item = Items.Find(i => i.GetIndex() == orcIndex);
        var mono = item.GetItem(MapElemType.MapElemBaseData) as MapElemBaseMono;
        if (!mono.baseData.Active)
        {
            mono.baseData.Active = true;
            mono.Manager.Refresh();
        }

        var nList = mapRouteCtrl.GetNeighborList(mono);

        for (int i = 0; i < nList.Count; i++)
        {
            if (!(nList[i].Data as MapElemBaseData).Active)
            {
                (nList[i].Data as MapElemBaseData).Active = true;
                nList[i].Manager.Refresh();
            }
        }
    }


    public void HandlesFogDisplay()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            Items[i].HandleFogDisplay();
        }
    }

    /// <summary>
    /// Jumps to the far limit and sweeps to the near one over 1.8 s with input blocked; input comes
    /// back only in the tween's completion.
    /// </summary>
    public void WatchGlobal(System.Action completeCallback)
    {
        GameControl.Instance.BanMapOperating = true;
        GameControl.Instance.BanGameClick(new Vector2Int(-1, -1));

        Camera.transform.localPosition = new Vector3(
          Camera.transform.localPosition.x,
          Camera.transform.localPosition.y,
          cameraPosZLimit.y);

        Camera.transform.DOLocalMoveZ(cameraPosZLimit.x, 1.8f).OnComplete(
            () =>
            {
                GameControl.Instance.BanMapOperating = false;
                GameControl.Instance.AllowGameClick();
                completeCallback?.Invoke();
            }).SetEase(Ease.InOutCubic);
    }
}
