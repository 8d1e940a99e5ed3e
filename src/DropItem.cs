using DG.Tweening;

using System;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One pooled coin or diamond sprite that pops out from a world position and flies to a UI target;
/// Active marks it as in use.
/// </summary>
public class DropItem : MonoBehaviour
{
    public Image Icon;
    protected Action callback;

    public bool Active { get; private set; }

    public void Init(RewardType type, Vector3 from, Vector3 offset, Vector3 move, Vector3 to, Action cb = null)
    {
        Active = true;
        callback = cb;
        // Places the item over the world point, then applies the offset in local UI units.
        WorldToScreenPoint(transform as RectTransform, from);
        transform.localPosition += offset;
        gameObject.SetActive(true);

        // Stops tweens left over from its previous use before starting new ones.
        transform.DOKill();
        transform.localEulerAngles = Vector3.zero;

        // With no pop-out move there is no delay, and the flight to the target starts at once.
        float timeDelay = move == Vector3.zero ? 0f : 0.2f;
        transform.DOLocalMove(transform.localPosition + move, timeDelay).SetUpdate(true);
        // SetUpdate(true) runs the tweens on unscaled time, so they still play when timeScale is
        // 0.
        transform.DOMove(to, 0.35f).SetDelay(timeDelay).OnComplete(OnComplete).SetUpdate(true);

        // With a zero move the rotate duration is 0 as well.
        transform.DOLocalRotate(Vector3.up * 75, timeDelay * 0.25f).SetLoops(4, LoopType.Yoyo).SetUpdate(true);
    }

    private void OnComplete()
    {
        if (callback != null)
            callback();
        // The callback runs before the item is marked free, so a GetItem inside the callback
        // cannot reuse this item.
        Active = false;
        transform.DOKill();
        gameObject.SetActive(false);
    }
    static Vector3 screenPoint;
    public static void WorldToScreenPoint(RectTransform rectTrans, Vector3 posInWorld)
    {
        Vector2 screenPos = Camera.main.WorldToScreenPoint(posInWorld);
        // Uses a null camera, which matches a Screen Space Overlay canvas; on failure the item
        // goes to the world origin.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTrans, screenPos, null, out screenPoint))
        {
            rectTrans.position = screenPoint;
        }
        else
            rectTrans.position = Vector3.zero;
    }
}
