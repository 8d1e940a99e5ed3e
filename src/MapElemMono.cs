using System;
using DG.Tweening;
using UnityEngine;

public class MapElemMono : MonoBehaviour
{
    private MeshRenderer[] meshRenderers;
    protected MapElemData data;
    protected MapItem manager;
    public Vector3 TempCenterPos;
    public bool UseTempCenterPos;
    public MapItem Manager => manager;
    public MapElemData Data => data;

    public virtual void SetData(MapElemData data, MapItem manager)
    {
        this.data = data;
        if (manager != null)
            this.manager = manager;
    }

    public virtual void Show()
    {
        CreateModel();
        isShow = model != null;
        ModelOperate();
    }

    private Vector2 mouseOffset = new Vector2(-10, 10);
    private bool mouseDown;
    private Vector2 mouseDownPos;
    private Vector2 mouseDownPosDrag;
    private bool playingAnim;

    protected void OnMouseDown()
    {
        mouseDown = true;
        mouseDownPos = Input.mousePosition;
        PlayMouseDownAnim();
        // Press-down only previews the path. It does nothing while input is banned, while the hero
        // is walking, or while the tile is inactive.
        if (!GameControl.Instance.BanMapOperating && !manager.Manager.MapRoleCtrl.Role.IsRunning())
            if (manager.MapGridData.Base.Active)
            {
                // (-1,-1) means no guided tile. While a guide is active, only the guided tile
                // reacts.
                if (GameControl.Instance.GuideMapGrid != new Vector2Int(-1, -1) &&
                    GameControl.Instance.GuideMapGrid != Data.Index)
                {
                    return;
                }
                // The walk line is previewed with the player's current energy and a step of 0.1.
                manager.Manager.RoleWalkLineMono.Play(GameControl.Instance.GetPossList(this as MapElemBaseMono, true), BasePrefData<PlayerData>.Instance.Energy, 0.1f);
            }
    }

    protected void OnMouseDrag()
    {
        mouseDownPosDrag = Input.mousePosition;
        // Any move beyond the window of -10 to +10 pixels cancels the preview, measured both from
        // the press point and from the last drag point. The preview is only stopped while the hero
        // is idle, so a running walk keeps its line.
        if (mouseDown)
            if (!(Input.mousePosition.x >= mouseDownPos.x + mouseOffset.x) ||
                !(Input.mousePosition.x <= mouseDownPos.x + mouseOffset.y) ||
                !(Input.mousePosition.y >= mouseDownPos.y + mouseOffset.x) ||
                !(Input.mousePosition.y <= mouseDownPos.y + mouseOffset.y) ||
                !(Input.mousePosition.x >= mouseDownPosDrag.x + mouseOffset.x) ||
                !(Input.mousePosition.x <= mouseDownPosDrag.x + mouseOffset.y) ||
                !(Input.mousePosition.y >= mouseDownPosDrag.y + mouseOffset.x) ||
                !(Input.mousePosition.y <= mouseDownPosDrag.y + mouseOffset.y))
                if (!manager.Manager.MapRoleCtrl.Role.IsRunning())
                    manager.Manager.RoleWalkLineMono.Stop();
    }

    protected void OnMouseUp()
    {
        if (GameControl.Instance.BanMapOperating)
        {
            if (!manager.Manager.MapRoleCtrl.Role.IsRunning())
                manager.Manager.RoleWalkLineMono.Stop();
            return;
        }

        PlayMouseUpAnim();
        if (mouseDown)
        {
            // This is a click only if the release stays within ±10 pixels of both the press point
            // and the last drag point. Any other release just clears the preview.
            if (Input.mousePosition.x >= mouseDownPos.x + mouseOffset.x &&
                Input.mousePosition.x <= mouseDownPos.x + mouseOffset.y &&
                Input.mousePosition.y >= mouseDownPos.y + mouseOffset.x &&
                Input.mousePosition.y <= mouseDownPos.y + mouseOffset.y &&
                Input.mousePosition.x >= mouseDownPosDrag.x + mouseOffset.x &&
                Input.mousePosition.x <= mouseDownPosDrag.x + mouseOffset.y &&
                Input.mousePosition.y >= mouseDownPosDrag.y + mouseOffset.x &&
                Input.mousePosition.y <= mouseDownPosDrag.y + mouseOffset.y)
            {
                OnClick();
            }
            else
            {
                if (!manager.Manager.MapRoleCtrl.Role.IsRunning())
                    manager.Manager.RoleWalkLineMono.Stop();
            }
        }
        else
        {
            if (!manager.Manager.MapRoleCtrl.Role.IsRunning())
                manager.Manager.RoleWalkLineMono.Stop();
        }

        // This is reset on every path except the ban early-return above, which leaves it set.
        mouseDown = false;
    }

    protected void OnMouseExit()
    {
        PlayMouseUpAnim();
        if (mouseDown && !manager.Manager.MapRoleCtrl.Role.IsRunning())
            manager.Manager.RoleWalkLineMono.Stop();
    }

    public virtual void OnClick()
    {
    }

    private void PlayMouseDownAnim()
    {
        if (GameControl.Instance.BanMapOperating)
            return;
        // The tile is squashed to 0.6 on press. On release it overshoots to 1.3 and then settles
        // back at 1, and only when the press animation actually played.
        manager.transform.DOScaleY(0.6f, 0.1f);
        playingAnim = true;
    }

    private void PlayMouseUpAnim()
    {
        if (!playingAnim)
            return;
        manager.transform.DOScaleY(1.3f, 0.1f).OnComplete(() => { manager.transform.DOScaleY(1f, 0.1f); });
        playingAnim = false;
    }

    public virtual void ExcuteByMouseDown()
    {
    }

    public virtual void HandleFogDisplay()
    {
    }

    public virtual bool CheckFogDisplay()
    {
        return true;
    }

    public virtual bool CanHandleFog()
    {
        return false;
    }

    protected Color grayColor = new Color(0.3333f, 0.3333f, 0.3333f, 1f);
    public GameObject Model => model;

    public virtual void CreateModel()
    {
        var modelPathTemp = GetModelPath();
        if (model != null)
        {
            // The model is rebuilt only when the path changes or a rebuild is forced, so repeated
            // Show calls keep the same instance.
            if (!modelPath.Equals(modelPathTemp) || forceCreateModel)
            {
                GameObject.DestroyImmediate(model);
                model = null;
                model = createModel(modelPathTemp);
                modelPath = modelPathTemp;
            }
        }
        else
        {
            model = createModel(modelPathTemp);
            modelPath = modelPathTemp;
        }

        // Show calls ModelOperate again after this, so overrides must tolerate running twice.
        ModelOperate();
    }

    protected GameObject model;
    protected bool forceCreateModel;
    protected Color normalColor;
    protected bool getNormalColor;
    protected bool gray;
    protected bool isShow;
    private string modelPath = "";

    protected virtual GameObject createModel(string path)
    {
        // An empty path means no model, and a null model is stored.
        if (string.IsNullOrEmpty(path))
            return null;
        // This loads by calling GetModelPath again, not by using the path argument.
        var model = GameObject.Instantiate(Loader.Get<GameObject>(GetModelPath()));
        model.transform.SetParent(transform);
        model.transform.localPosition = Vector3.zero;
        return model;
    }
    
    public virtual string GetModelPath()
    {
        return "";
    }

    public virtual void ModelOperate()
    {
    }

    public virtual void RemoveSelf()
    {
        manager.RemoveData(Data.Type);
    }

    public void SetColor(bool gray)
    {
    }

    public void PoolLogic()
    {
        if (!isShow) return;
    }

    public virtual void Hide()
    {
        if (!isShow) return;
        // The model is returned to the pool under the path it was built from, and the path is then
        // cleared so the next CreateModel builds a fresh model.
        manager.Manager.Pool.UnSpawn(modelPath, model);
        model = null;
        modelPath = "";
        isShow = false;
    }
}

public class MapElemObstacleMono : MapElemMono
{
    public override string GetModelPath()
    {
        // Only mountain grids show an obstacle model. All other obstacles stay invisible.
        if (manager.MapGridData.Base.BType == MapElemBaseType.Mountain)
            return "MapElem/Map_Mountain";
        return "";
    }
}
