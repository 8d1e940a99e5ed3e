using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class BtnScaleMono : MonoBehaviour, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    private Tweener _tweener;
    private bool _isPointerDown;
    // Start is called before the first frame update
    public void Start()
    {

    }
    public void OnPointerExit(PointerEventData eventData)
    {
        // Leaving the button while it is held counts as release, so it springs back even without
        // an up event over it.
        if (_isPointerDown)
            OnPointerUp(eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (_tweener != null)
            _tweener.Kill();
        // SetUpdate(true) uses unscaled time, so the press feedback still plays when timeScale is
        // 0. The old tween is killed first so the two scale tweens do not fight.
        _tweener = transform.DOScale(0.9f, 0.05f).SetUpdate(true);
        _isPointerDown = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (_tweener != null)
            _tweener.Kill();
        _tweener = transform.DOScale(1, 0.5f).SetEase(Ease.OutElastic).SetUpdate(true);
        _isPointerDown = false;
    }
}
