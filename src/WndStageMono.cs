using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene references for the stage map; its Update forwards every frame into WndStage.
/// </summary>
public class WndStageMono : BaseMono
{
    public GameObject CurPosFlag;
    public RectTransform ViewPort;

    public ScrollRect ScrollView;
    public RectTransform Content;
    public Transform ContentRoot;
    public Transform LineRoot;
    public List<StageFloor> items = new List<StageFloor>();
    public List<Image> Bgs;
    /// <summary>
    /// Persists on the mono, so the floors are built only once across reopenings of the window.
    /// </summary>
    public bool initedStageFloor;

    void Update()
    {
        (this.BaseWnd as WndStage).Update();
    }
}
