using UnityEngine;

public class GuideGridClick : BaseGuide
{
    private UnityEngine.GameObject fingerFx;
    private Vector2Int gridIndex;
    private string fxName;
    Vector2 fingerLocalPos;
    private MapElemEventType eventType;
    public override void Init(GuideManager manager, GuideConfigData configData)
    {
        base.Init(manager, configData);
        fxName = "GuideFinger";
        eventType = MapElemEventType.None;
        // An empty first field leaves eventType None, choosing the plain grid search.
        if (guideParams != null && guideParams.Length > 0)
        {
            if (!string.IsNullOrEmpty(guideParams[0]))
            {
                Debug.LogError(guideParams[0]);
                eventType = (MapElemEventType)int.Parse(guideParams[0]);
            }
        }
    }

    public override void Start()
    {
        base.Start();

        MapItem mapItem = null;
        if (eventType != MapElemEventType.None)
        {
            mapItem = MapManager.Instance.Items.Find(i => i.MapGridData.Base.Active && i.MapGridData.GetData(MapElemType.MapElemEventData) != null && (i.MapGridData.GetData(MapElemType.MapElemEventData) as MapElemEventData).EType == eventType);
            if (mapItem != null)
                Debug.LogError(mapItem.GetIndex());
        }
        else
        {
            // Without an event type, the target is an active, obstacle-free cell of base type 0
            // one row above the role.
            mapItem = MapManager.Instance.Items.Find(i => i.MapGridData.Base.Active && i.MapGridData.Base.BType == 0 && i.MapGridData.GetData(MapElemType.MapElemObstacleData) == null && i.MapGridData.Base.Index.y == BasePrefData<MapRoleData>.Instance.RolePos.y + 1);
        }
        if (mapItem == null)
        {
            Debug.LogError("引导格子出错");
            // If no cell matches, the guide never ends by itself: no finger, no click ban, and End
            // must be called elsewhere.
            return;
        }
        gridIndex = mapItem.MapGridData.Index;
        fingerLocalPos = CommonFunction.WorldPointToUIPoint(GuideManager.Instance.GetComponent<Canvas>(), mapItem.transform.position);
        fingerFx = GuideManager.Instance.CreateFinger(fxName, GuideManager.Instance.transform);
        fingerFx.transform.localPosition = fingerLocalPos;
        fingerFx.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        DelayStart();
        // Clicks are banned except at gridIndex until End lifts the ban.
        GameControl.Instance.BanGameClick(gridIndex);
    }

    public override void End()
    {
        // The ban is lifted before base.End so the manager's next step starts with clicks allowed.
        GameControl.Instance.AllowGameClick();
        base.End();
        if (fingerFx != null)
        {
            GameObject.Destroy(fingerFx);
        }
    }

    public override void AddListener()
    {
        base.AddListener();
        Messenger<Vector2Int>.AddListener("ROLE_GOTO", OnGoTo);
    }

    public override void RemoveListener()
    {
        base.RemoveListener();
        Messenger<Vector2Int>.RemoveListener("ROLE_GOTO", OnGoTo);
    }

    private void OnGoTo(Vector2Int index)
    {
        // Only moving to the highlighted cell finishes this step.
        if (gridIndex == index)
        {
            End();
        }
    }
}
