/*
 * Base for window scripts: SetBaseWnd stores the owning controller, which is readable through
 * BaseWnd, and isScaleOpen asks the controller to play its scale-in tween on open.
 */
using UnityEngine;

// MonoBehaviour基类
public class BaseMono : MonoBehaviour
{
    private BaseWnd baseWnd;

    public bool isScaleOpen = false;

    public BaseWnd BaseWnd
    {
        get { return baseWnd; }
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    // 作为窗口显示在mdi窗口上
    public virtual void OpenAsMdiWnd()
    {
        gameObject.SetActive(true);
    }

    // mdi窗口选择回调
    public virtual void OnMdiSelected(bool value)
    {
    }

    public virtual void SetBaseWnd(BaseWnd baseWnd)
    {
        this.baseWnd = baseWnd;
    }
}
