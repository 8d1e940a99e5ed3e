using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Turns touches into rotate and scale callbacks; one finger circling the screen centre rotates and
/// two fingers pinch to scale.
/// </summary>
public abstract class FingerTouchBase : MonoBehaviour
{
    /// <summary>
    /// These limits are not applied here; subclasses get clamped deltas only.
    /// </summary>
    private float minScale = 0.3f, maxScale = 3f;

    //两个手指接触屏幕，是否缩放，旋转

    Touch oldTouch1;
    Touch oldTouch2;

    Vector2 screenMidPos;

    private Vector2 oldMousePos;   //鼠标按下的位置

    public abstract void OnFingerMove(Vector2 deltaPos);
    public abstract void OnFingerScale(float offset);

    public abstract void OnFingerRotate(float offset);

    void Start()
    {
        // Integer division, so an odd width drops half a pixel.
        screenMidPos = new Vector2(Screen.width / 2, Screen.height / 2);
    }
    void Update()
    {
        if (Input.touchCount <= 0)
        {
            return;
        }

        var touch0 = Input.GetTouch(0); //获取第一个手指信息

        Touch touch1;

        if (Input.touchCount == 1)
        {
            if (touch0.phase == TouchPhase.Began)
            {
                oldTouch1 = touch0;
                return;
            }
            else if (touch0.phase == TouchPhase.Moved)
            {
                // Drags that start on UI leave oldTouch1 unchanged, so the next drag off UI
                // measures from the last position that was kept.
                if (EventSystem.current.IsPointerOverGameObject(touch0.fingerId))
                {

                }
                else
                {
                    // Within 20 pixels of the centre the angle is unstable, so rotation is skipped
                    // there.
                    if (Vector2.Distance(touch0.position, screenMidPos) > 20)
                    {
                        OnFingerRotate(CommonFunction.VectorAngle(screenMidPos - oldTouch1.position, screenMidPos - touch0.position));
                    }
                    oldTouch1 = touch0;
                }


            }

        }

        if (Input.touchCount == 2)
        {
            touch1 = Input.GetTouch(1);
            // When the second finger lands, both positions are recorded as the baseline and
            // scaling waits until the next frame.
            if (touch1.phase == TouchPhase.Began)
            {
                oldTouch2 = touch1;
                oldTouch1 = touch0;
                return;
            }

            //多点触摸, 放大缩小  距离差
            float oldDistance = Vector2.Distance(oldTouch1.position, oldTouch2.position);
            float newDistance = Vector2.Distance(touch0.position, touch1.position);

            //两个距离之差，为正表示放大手势， 为负表示缩小手势
            float offset = newDistance - oldDistance;

            // Pinch changes of 10 pixels or less are ignored; larger ones are clamped to ±2 before
            // OnFingerScale, so a 50 pixel spread gives 2.
            if (Mathf.Abs(offset) > 10f)
            {
                float scale = Mathf.Clamp(offset, -2f, 2);
                OnFingerScale(scale);
            }


            // The baseline is updated only when neither finger is on UI.
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {

            }
            else if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(1).fingerId))
            {

            }
            else
            {
                oldTouch1 = touch0;
                oldTouch2 = touch1;
            }
        }
    }
}
