using UnityEngine;
using UnityEngine.UI;

public class CustomDepth : MonoBehaviour
{
    public int order;
    [Tooltip("是否为UI")]
    public bool isUIPanel = true;
    [Tooltip("界面上，包括子层级，是否有需要接收射线的组件，如按钮")]
    public bool panelHasButtom = true;
    public bool Excute = false;
    /// <summary>
    /// Excute is a one-shot flag: setting it in the inspector reapplies the order once and then
    /// clears it.
    /// </summary>
    void Start()
    {
        OnRefresh();
    }
    void Update()
    {
        if (Excute)
        {
            OnRefresh();
            Excute = false;
        }
    }

    public void OnRefresh()
    {
        // UI panels get an override-sorting Canvas plus a raycaster so clicks still work; any
        // other object sets sortingOrder on every child Renderer.
        if (isUIPanel)
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas == null)
            {
                canvas = gameObject.AddComponent<Canvas>();
            }
			canvas.overrideSorting = true;

            canvas.sortingOrder = order;
            if (GetComponent<GraphicRaycaster>() == null)
            {
                gameObject.AddComponent<GraphicRaycaster>();
            }
        }
        else
        {
            foreach (Renderer item in GetComponentsInChildren<Renderer>())
            {
                item.sortingOrder = order;
            }
        }
    }
    public void RemoveDepth()
    {
        // The raycaster is removed before the Canvas, since the raycaster requires it.
        DestroyImmediate(GetComponent<GraphicRaycaster>());
        DestroyImmediate(GetComponent<Canvas>());
        DestroyImmediate(this);
    }
}
