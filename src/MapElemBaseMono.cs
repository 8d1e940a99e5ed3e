/*
 * Ground tile of the hex map. It picks its terrain model from terrain type, activation and
 * contents, decides whether the character may step on it, and turns a mouse press into a walk
 * order. After the model is built, ModelOperate recomputes passability from the grid's event and
 * obstacle data. Show wires the child trigger's mouse events back to this tile. The tile also
 * keeps cost values and a parent link that a path search reads and writes through the getters and
 * setters.
 */
using UnityEngine;

public class MapElemBaseMono : MapElemMono
{
    public MapElemBaseData baseData;
    TriggerMono triggerMono;

    public bool passFlag = true;
    /// <summary>
    /// Both cost fields start at 999 until something sets them.
    /// </summary>
    float gValue = 999;
    float hValue = 999;

    public override void SetData(MapElemData data, MapItem manager)
    {
        base.SetData(data, manager);
        // data must be a MapElemBaseData; otherwise baseData is null and the passability and model
        // checks fail on it.
        baseData = data as MapElemBaseData;
    }

    public override void CreateModel()
    {
        base.CreateModel();
    }

    public override void Show()
    {
        base.Show();
        UpdateCollider();
    }

    protected void UpdateCollider()
    {
        // The child lookup repeats only until a trigger is found, after which the cached one is
        // reused; the callbacks are rewired on every Show.
        if (triggerMono == null)
        {
            triggerMono = GetComponentInChildren<TriggerMono>();
        }

        if (triggerMono != null)
        {
            triggerMono.OnMouseDownCallback = OnMouseDown;
            triggerMono.OnMouseUpCallback = OnMouseUp;
            triggerMono.OnMouseExitCallback = OnMouseExit;
            triggerMono.OnMouseDragCallback = OnMouseDrag;
        }
    }

    MapElemBaseMono father;
    public void setFatherHexagon(MapElemBaseMono f)
    {
        father = f;
    }
    public MapElemBaseMono getFatherHexagon()
    {
        return father;
    }

    public void setCanPass(bool f)
    {
        passFlag = f;
        // The GameConfig flag 地图随意行走 overrides every rule below and makes all tiles passable.
        if(GameConfig.Instance.地图随意行走)
        {
            passFlag = true;
        }
    }

    /// <summary>
    /// 更新能否通过标志
    /// </summary>
    public void UpdateCanPassFlag()
    {
        //海不能走
        if (baseData.BType == MapElemBaseType.Sea)
        {
            setCanPass(false);
            return;
        }
        //障碍物或者事件
        if (manager.MapGridData.GetData(MapElemType.MapElemEventData) != null)
        {
            // Any event on the tile blocks passage, as does an obstacle, so the passability rules
            // never allow a step onto either.
            setCanPass(false);
            return;
        }
        if (manager.MapGridData.GetData(MapElemType.MapElemObstacleData) != null)
        {
            setCanPass(false);
            return;
        }
        //没被点亮
        if (!baseData.Active)
        {
            setCanPass(false);
            return;
        }

        // Only active, non-sea tiles with no event and no obstacle reach this point.
        setCanPass(true);
    }

    public bool canPass()
    {
        return passFlag;
    }

    /// Start 开始节点到此节点的距离。
    /// 沿着生成的路线。
    public float computeGValue(MapElemBaseMono hex)
    {
        // Every hop costs one tile length, whatever neighbour is passed, so g grows by
        // MapElemLength per step.
        return MapUtil.MapElemLength;
    }

    public void setgValue(float v)
    {
        gValue = v;
    }
    public float getgValue()
    {
        return gValue;
    }

    public void sethValue(float v)
    {
        hValue = v;
    }

    public float gethValue()
    {
        return hValue;
    }

    /// End: Estimation of nearest distance to goal. 此节点 估计到目标的最近距离。
    public float computeHValue(MapElemBaseMono hex)
    {
        // Straight-line world distance between tile centres; it ignores blocked tiles.
        return Vector3.Distance(transform.position, hex.transform.position);
    }

    public override void OnClick()
    {
        base.OnClick();

        manager.OnClick(this);
    }

    public override string GetModelPath()
    {
        string res = "";
        MapElemBaseData baseData = this.baseData;
        // A non-sea tile that carries an obstacle gets no base model, while a sea tile with an
        // obstacle still shows sea.
        if (manager.MapGridData.GetData(MapElemType.MapElemObstacleData) != null)
        {
            if (this.baseData.BType != MapElemBaseType.Sea)
            {
                return "";
            }
        }

        // Unexplored land always uses the grey grass model, whatever its terrain; unexplored sea
        // keeps its normal sea model.
        if (!baseData.Active)
        {
            if (this.baseData.BType != MapElemBaseType.Sea)
            {
                return "MapElem/Map_Grass_No";
            }
        }
        switch (baseData.BType)
        {
            case MapElemBaseType.Land:
                {
                    // Home and other grass tiles build the same path: the level's MapGrid prefix,
                    // then "_0", then DFlag, so DFlag 2 gives the suffix "_02".
                    if (baseData.Home)
                    {
                        res = "MapElem/" + MapManager.Instance.LevelConfigData.MapGrid + "_0" + Data.DFlag;
                    }
                    else
                    {
                        res = "MapElem/" + MapManager.Instance.LevelConfigData.MapGrid + "_0" + Data.DFlag;
                    }
                    break;
                }
            case MapElemBaseType.Desert:
                {
                    res = "MapElem/Map_Desert_0" + Data.DFlag;
                    break;
                }
            case MapElemBaseType.Swamp:
                {
                    res = "MapElem/Map_Swamp_0" + Data.DFlag;
                    break;
                }
            case MapElemBaseType.Port:
                {
                    res = "MapElem/Map_Port";
                    break;
                }
            // Sea and any other unlisted terrain fall through to the sea model.
            default:
                {
                    res = "MapElem/Map_Sea_0" + Data.DFlag;
                    break;
                }
        }

        return res;
    }

    public override void ModelOperate()
    {
        base.ModelOperate();

        // Passability is recomputed each time the model is processed, so it follows the tile's
        // current contents.
        UpdateCanPassFlag();
    }

    public override void ExcuteByMouseDown()
    {
        base.ExcuteByMouseDown();

        // Clicks are refused on locked tiles (which also show hint 700130), on sea and on obstacle
        // tiles; events are not checked here.
        if (!baseData.Active)
        {
            Debug.LogWarning(Data.Index + "位置还没解锁，无法移动到该位置");
            BaseWndSingleton<WndHint, WndHintMono>.Instance.Show(700130);
            return;
        }
        if (baseData.BType == MapElemBaseType.Sea)
        {
            Debug.LogWarning(Data.Index + "无法走到海里");
            return;
        }
        if (manager.MapGridData.GetData(MapElemType.MapElemObstacleData) != null)
        {
            Debug.LogWarning("无法走到山里");
            return;
        }

        // When the walk completes, the role re-reads its saved position and guide 302 is
        // triggered.
        MapManager.Instance.MapRoleCtrl.GoTo(Data.Index, () =>
        {
            MapManager.Instance.MapRoleCtrl.Role.Refresh();
            GuideManager.Instance.TriggerLargeGuide(302);
        });
    }
}
