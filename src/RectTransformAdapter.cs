using UnityEngine;

public class RectTransformAdapter : MonoBehaviour
{
    public bool adaptX;
    public bool adaptY = true;
    public int addX;
    public int addY;
    void Start()
    {
        RectTransform rectTransform = gameObject.GetComponent<RectTransform>();
        if (rectTransform != null)
        {
            if (adaptX)
            {
                // Width follows the screen in pixels plus an offset, which matches the canvas only
                // if the canvas is not scaled.
                rectTransform.sizeDelta = new Vector2(Screen.width + addX, rectTransform.sizeDelta.y);
            }

            if (adaptY)
            {
                rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, Screen.height + addY);
            }
        }
    }
}
