using UnityEngine;

/// <summary>
/// Forwards Unity physics and mouse events to assignable delegates so other code can react without
/// subclassing.
/// </summary>
public class TriggerMono : MonoBehaviour
{
    public System.Action<Collider> OnTriggerEnterCallback;
    public System.Action OnMouseDownCallback;
    public System.Action OnMouseUpCallback;
    public System.Action OnMouseEnterCallback;
    public System.Action OnMouseExitCallback;
    public System.Action OnMouseDragCallback;

    public void Init()
    {

    }

    /// <summary>
    /// Unity calls this only when the object has a collider and one side has a rigidbody.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (OnTriggerEnterCallback != null)
        {
            OnTriggerEnterCallback(other);
        }
    }

    /// <summary>
    /// Mouse events need a collider and are raised by Unity only for the mouse pointer.
    /// </summary>
    public void OnMouseDown()
    {
        if (OnMouseDownCallback != null)
        {
            OnMouseDownCallback();
        }
    }

    public void OnMouseUp()
    {
        if (OnMouseUpCallback != null)
        {
            OnMouseUpCallback();
        }
    }

    public void OnMouseEnter()
    {
        if (OnMouseEnterCallback != null)
        {
            OnMouseEnterCallback();
        }
    }

    public void OnMouseExit()
    {
        if (OnMouseExitCallback != null)
        {
            OnMouseExitCallback();
        }
    }

    public void OnMouseDrag()
    {
        if (OnMouseDragCallback != null)
        {
            OnMouseDragCallback();
        }
    }
}
