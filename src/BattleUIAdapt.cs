/*
 * Insets its RectTransform from the top by UIAdapt.GetOffsetHeight whenever the rect's dimensions
 * change, keeping the other edges flush with the parent's. The cached offset skips rewriting when
 * the value is unchanged, so an initial offset of 0 is never written.
 */
using UnityEngine;
using UnityEngine.UI;
public class BattleUIAdapt : MonoBehaviour
{
    public RectTransform _rectInfo_2;
    float offset = 0f;
    void Start()
    {
    }
    protected void OnRectTransformDimensionsChange()
    {
        if (_rectInfo_2 == null)
        {
            _rectInfo_2 = transform as RectTransform;
        }
        float newOffset = UIAdapt.GetOffsetHeight();
        if (offset != newOffset)
        {
            offset = newOffset;
            _rectInfo_2.offsetMin = new Vector2(0f, 0f);
            _rectInfo_2.offsetMax = new Vector2(0, -offset);
        }
    }
}
