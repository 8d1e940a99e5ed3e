/*
 * Draws a tinted overlay over its whole rect with a rectangular hole, and lets clicks through only
 * inside that hole. Play first shows a transparent overlay with the hole on EmptyRT, and after the
 * delay PlayReally tints it and moves the hole onto the given target. play copies the target's
 * layout onto TargetArea, and each LateUpdate reads TargetArea's bounds into
 * _targetMin/_targetMax, rebuilding the mesh only when they change. Clicking the target closes the
 * overlay and runs overCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideMask : MaskableGraphic, ICanvasRaycastFilter
{
    public Camera uiCamera;
    public Canvas Canvas;
    public RectTransform EmptyRT;
    public RectTransform TargetArea;

    private Image imgTargetArea;
    /// <summary>
    /// Default tint is black at 165/255 alpha, roughly 65% opaque; PlayReally applies it, while the
    /// delay phase uses fully transparent black.
    /// </summary>
    public Color MaskColor = new Color(0 / 255f, 0 / 255f, 0 / 255f, 165 / 255f);
    private RectTransform _target;
    private Vector2 _targetMin;
    private Vector2 _targetMax;
    /// <summary>
    /// target is the rect highlighted now: EmptyRT during the delay, reallyTarget afterwards;
    /// _target is TargetArea once play has aligned it.
    /// </summary>
    protected RectTransform target;
    private RectTransform reallyTarget;
    private System.Action delayCallback;
    private System.Action overCallback;

    protected float maskScale;

    public void OnServerInitialized()
    {
        imgTargetArea = TargetArea.GetComponent<Image>();
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Returning false for points inside TargetArea makes raycasts skip this graphic there, so
        // the button under the hole receives the click.
        return !RectTransformUtility.RectangleContainsScreenPoint(TargetArea, sp, eventCamera);
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    public void Play(RectTransform target, float delay, System.Action delayCallback, System.Action overCallback, float maskScale = 1)
    {
        this.reallyTarget = target;
        this.overCallback = overCallback;
        this.delayCallback = delayCallback;
        this.maskScale = maskScale;

        CommonFunction.SetButtonClick2(target.gameObject, Invoke_Click);

        PlayDelay();

        // Invoke finds PlayReally by its name, so renaming that method stops the second phase
        // without a compile error.
        Invoke("PlayReally", delay);
    }

    public void PlayDelay()
    {
        //灰色遮罩全幅
        color = new Color(0, 0, 0, 0);
         target = EmptyRT;
        play();

    }
    public void PlayReally()
    {
        color = MaskColor;
        target = reallyTarget;
        play();
        if (delayCallback != null)
        {
            delayCallback();
        }
    }

    private void play()
    {
        gameObject.SetActive(true);

        if (uiCamera == null)
        {
            uiCamera = GameObject.FindGameObjectWithTag("UI").GetComponent<Camera>();
        }

        if (Canvas.worldCamera == null)
        {
            Canvas.worldCamera = uiCamera;
        }

        // The target's world position goes to screen space and back into this graphic's local
        // space; if that point cannot be mapped onto this rect's plane, the overlay closes instead
        // of drawing.
        Vector2 screenPoint = RectTransformUtility.WorldToScreenPoint(uiCamera, target.position);
        Vector2 localPos;

        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rectTransform, screenPoint, uiCamera, out localPos))
        {
            Close();
            return;
        }

        //先用逻辑中的高亮区域对齐真实的UI
        TargetArea.anchorMax = target.anchorMax;
        TargetArea.anchorMin = target.anchorMin;
        TargetArea.anchoredPosition = target.anchoredPosition;
        TargetArea.anchoredPosition3D = target.anchoredPosition3D;
        TargetArea.offsetMax = target.offsetMax;
        TargetArea.offsetMin = target.offsetMin;
        TargetArea.pivot = target.pivot;
        // Size uses only the target's own scale times maskScale, e.g. 200×80 at scale 1 with
        // maskScale 1.2 gives 240×96.
        TargetArea.sizeDelta = new Vector2(target.sizeDelta.x * target.localScale.x * maskScale, target.sizeDelta.y * target.localScale.y * maskScale);
        //再把localPos赋值到UI上
         TargetArea.localPosition = localPos;
        // Assigning a Vector2 to localPosition sets z to 0; forcing the update, then calling
        // LateUpdate, lets the hole move in this frame rather than the next.
        TargetArea.ForceUpdateRectTransforms();

        _target = TargetArea;
        _target.ForceUpdateRectTransforms();
        LateUpdate();
    }
    public void Init()
    {
        Close();
    }

    protected override void OnPopulateMesh(VertexHelper toFill)
    {
        //背景的尺寸
        toFill.Clear();
        // Outer corners sit at ±half size around the local origin, which matches the rect only
        // when its pivot is centred.
        Rect rect = rectTransform.rect;

        //UI4边的坐标
        Vector2 topBg = new Vector2(-rect.width / 2, rect.height / 2);
        Vector2 bottomBg = new Vector2(-rect.width / 2, -rect.height / 2);
        Vector2 topRight = new Vector2(rect.width / 2, rect.height / 2);
        Vector2 bottomRight = new Vector2(rect.width / 2, -rect.height / 2);

        //镂空区域四边坐标
        Vector2 topTarget = new Vector2(_targetMin.x, _targetMax.y);
        Vector2 bottomTarget = new Vector2(_targetMin.x, _targetMin.y);
        Vector2 topRightTarget = new Vector2(_targetMax.x, _targetMax.y);
        Vector2 bottomRightTarget = new Vector2(_targetMax.x, _targetMin.y);

        // Vertices 0, 3, 5 and 7 are the outer corners; 1, 2, 4 and 6 are the hole's bottom-left,
        // bottom-right, top-right and top-left corners.
        toFill.AddVert(bottomBg, color, Vector2.zero); //0 左下
        toFill.AddVert(bottomTarget, color, Vector2.zero);
        toFill.AddVert(bottomRightTarget, color, Vector2.zero);
        toFill.AddVert(bottomRight, color, Vector2.zero);//3 右下
        toFill.AddVert(topRightTarget, color, Vector2.zero);
        toFill.AddVert(topRight, color, Vector2.zero);//5 右上
        toFill.AddVert(topTarget, color, Vector2.zero);
        toFill.AddVert(topBg, color, Vector2.zero);//7 左上

        // Triangle pairs fill four strips: bottom (0-1-2-3), right (3-2-4-5), top (6-7-5-4) and
        // left (7-6-1-0); the hole gets none. With no target, all hole corners sit at the origin
        // and the strips cover the whole rect.
        toFill.AddTriangle(0, 1, 2);
        toFill.AddTriangle(2, 3, 0);

        toFill.AddTriangle(3, 2, 4);
        toFill.AddTriangle(4, 5, 3);

        toFill.AddTriangle(6, 7, 5);
        toFill.AddTriangle(5, 4, 6);

        toFill.AddTriangle(7, 6, 1);
        toFill.AddTriangle(1, 0, 7);
    }

    private void LateUpdate()
    {
        RefreshView();
    }

    private void RefreshView()
    {
        Vector2 targetMin, targetMax;
        if (_target != null && _target.gameObject.activeSelf)
        {
            var bounds = RectTransformUtility.CalculateRelativeRectTransformBounds(this.transform, _target);
            targetMin = bounds.min;
            targetMax = bounds.max;
        }
        else
        {
            targetMin = Vector2.zero;
            targetMax = Vector2.zero;
        }
        // The mesh is marked dirty only when a corner has moved, so a target that stays still
        // causes no rebuild.
        if (_targetMin != targetMin || _targetMax != targetMax)
        {
            _targetMin = targetMin;
            _targetMax = targetMax;
            SetAllDirty();
        }
    }

    private void Invoke_Click(object obj)
    {
        // target is the object set by PlayReally, the same one Play registered this handler on.
        CommonFunction.RemoveButtonClick2(target.gameObject);
        Close();
        if (overCallback != null)
        {
            overCallback();
        }

    }
}
