using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Snaps a horizontal ScrollRect page by page; a drag only counts once its largest per-frame delta
/// passes DragMinValue.
/// </summary>
[RequireComponent(typeof(ScrollRect))]
public class ScrollListener : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler
{
    public float SingleItemWidth;               // 单个item 宽度
    public RectTransform content;               // scrollview 的content
    public float DragMinValue = 5.0f;
    public float Smooth_Time = 1.0f;

    private MoveDirection direction;            // 拖拽方向
    private int CurIndex;                       // 当前显示的序号
    private int MaxIndex;                       // 最大的序号
    private Vector3 originalPos;                // 原始位置
    private float maxDeltaX;                    // 拖拽距离
    private bool canMove = true;                // 是否能够滑动
    public System.Action<int> OnPageChange;     // 切换页面
    public System.Action<int> OnMoveEnd;        // 滑动结束
    public bool Enabled = true;

    public enum MoveDirection
    {
        None,
        Left,
        Right
    }
    private int NextIndex;

    public System.Func<int,bool> OnPageValidate;

    /// <summary>
    /// A left drag moves to a higher index and a right drag to a lower one; at either end the page
    /// springs back to where it was.
    /// </summary>
    private void MoveToNext()
    {
        if (direction == MoveDirection.Left)
        {
            if (CurIndex < MaxIndex)
            {
                NextIndex = CurIndex + 1;
            }
            else
            {
                SetCurIndex(CurIndex);
                return;
            }
        }
        else if(direction == MoveDirection.Right)
        {
            if (CurIndex > 0)
            {
                NextIndex = CurIndex - 1;
            }
            else
            {
                SetCurIndex(CurIndex);
                return;
            }
        }
        // Skips pages rejected by OnPageValidate and lands on the first allowed one in the drag
        // direction; if none is allowed it stays put.
        if (direction == MoveDirection.Left)
        {
            for (int i = NextIndex; i <= MaxIndex; i++)
            {
                if (CanSwitchPage(i))
                {
                    SetCurIndex(i);
                    return;
                }
            }
            SetCurIndex(CurIndex);
        }
        else if(direction == MoveDirection.Right)
        {
            for (int i = NextIndex; i >= 0; i--)
            {
                if (CanSwitchPage(i))
                {
                    SetCurIndex(i);
                    return;
                }
            }
            SetCurIndex(CurIndex);
        }
    }

    // 设置最大的序号
    public void SetMaxIndex(int max)
    {
        // Takes a count and stores the last valid index, so a count of 5 gives MaxIndex 4.
        MaxIndex = max - 1;
    }

    // 设置当前的序号
    public void SetCurIndex(int index,bool smooth = true)
    {
        // Computed before CurIndex is overwritten, so callbacks fire only on a real page change,
        // while the snap tween always runs.
        bool hasChange = CurIndex != index;
        CurIndex = index;
        // Kills any running tween on content first, so an old snap cannot fight the new target.
        content.DOKill();

        // Page 2 re-enables map input and resumes role movement and flying; pages 3 and 4 keep the
        // map camera on but block map operations; any other page pauses them.
        if (index == 2)
        {
            GameControl.Instance.BanMapOperating = false;
            MapManager.Instance.Camera.enabled = true;
            MapManager.Instance.MapRoleCtrl.Role.ContinueGoTo();
            GameControl.Instance.OnFlyingContinue();
        }
        else if (index == 3 || index == 4)
        {
            GameControl.Instance.BanMapOperating = true;
            MapManager.Instance.Camera.enabled = true;
        }
        else
        {
            GameControl.Instance.BanMapOperating = true;
            MapManager.Instance.MapRoleCtrl.Role.PauseGoTo();
            GameControl.Instance.OnFlyingPause();
        }
        // Target X is minus width times index, so with width 750 page 2 sits at -1500. A smooth
        // time of 0 makes the move immediate.
        content.DOLocalMoveX(-SingleItemWidth * CurIndex, smooth ? GetSmoothTime() : 0).SetEase(WndToutorial.Instance.isOpen ? Ease.Linear : Ease.OutExpo).OnComplete(() =>
        {
            if (OnMoveEnd != null && hasChange)
            {
                OnMoveEnd(CurIndex);
            }
            // The camera is turned off only after the slide ends, so the map stays visible while
            // leaving pages 2 to 4.
            if (index != 2 && index != 3 && index != 4)
            {
                MapManager.Instance.Camera.enabled = false;
            }
        });
        if (OnPageChange != null && hasChange)
        {
            OnPageChange(CurIndex);
        }
    }

    private float GetSmoothTime()
    {
        if (WndToutorial.Instance.isOpen)
        {
            return 0.3f;
        }
        return Smooth_Time;
    }
    // 重新设置序号位置
    public void ResetIndex(int index = 0)
    {
        // Places content directly with no tween and no callbacks, unlike SetCurIndex.
        CurIndex = index;
        content.localPosition = new Vector3(-SingleItemWidth * index, content.localPosition.y, content.localPosition.z);
    }

    // 初始化
    public void Init(float itemWidth,RectTransform scrollContent,int itemCount)
    {
        CurIndex = 0;
        SingleItemWidth = itemWidth;
        content = scrollContent;
        originalPos = content.localPosition;
        SetMaxIndex(itemCount);
    }
     
    // 设置item宽度，主要用于手机横屏和竖屏切换
    public void SetItemWidth(float itemWidth)
    {
        SingleItemWidth = itemWidth;
        // Re-snaps without animation so the page stays aligned after the width changes.
        SetCurIndex(CurIndex, false);
    }
    private void Awake()
    {
        if (content)
        {
            CurIndex = 0;
            originalPos = content.localPosition;
        }
    }

    void Start()
    {

    }
    // 计算方向
    private void CheckDragDelta(PointerEventData eventData)
    {
        // The direction follows the sign of the latest delta, so the final motion wins even if the
        // drag earlier went the other way. A zero delta keeps the previous direction.
        if(eventData.delta.x>0)
        {
            direction = MoveDirection.Right;
            if (eventData.delta.x > maxDeltaRight)
            {
                maxDeltaRight = eventData.delta.x;
            }
        }
        else if(eventData.delta.x<0)
        {
            direction = MoveDirection.Left;
            if (eventData.delta.x < maxDeltaLeft)
            {
                maxDeltaLeft = eventData.delta.x;
            }
        }
    }

    // 拖拽事件
    public void OnDrag(PointerEventData eventData)
    {
        if (!Enabled) return;
        if (content)
        {
            // Stops the snap tween while the finger is moving the content.
            DOTween.Kill(content);
        }
        CheckDragDelta(eventData);
    }

    private float maxDeltaRight;
    private float maxDeltaLeft;

    // 拖拽开始
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!Enabled) return;
        // Peak deltas are per gesture, so they are cleared on every begin.
        maxDeltaRight = maxDeltaLeft = 0;
    }

    // 拖拽结束
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!Enabled) return;
        CheckDragDelta(eventData);
        if (direction == MoveDirection.Left)
        {
            maxDeltaX = Mathf.Abs(maxDeltaLeft);
        }
        else if (direction == MoveDirection.Right)
        {
            maxDeltaX = maxDeltaRight;
        }
        // A slow drag whose peak stays at or below DragMinValue springs back even if it covered a
        // long distance.
        if (maxDeltaX > DragMinValue)
        {
            MoveToNext();
        }
        else
        {
            SetCurIndex(CurIndex);
        }
        maxDeltaX = 0;
    }

    /// <summary>
    /// 撒手之后恢复原来位置
    /// </summary>
    public void ResetOnEndDrag()
    {
        SetCurIndex(CurIndex);
        maxDeltaX = 0;
    }

    private bool CanSwitchPage(int index)
    {
        if (OnPageValidate != null) return OnPageValidate(index);
        return true;
    }
}
