using DG.Tweening;


using TMPro;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial overlay: a pointing hand slides to a target and fades in a loop, with an optional tip
/// box.
/// </summary>
public class WndGuide : MonoBehaviour
{
    public Image Hand;
    public TextMeshProUGUI TipsTxt;
    public TextMeshProUGUI TitleTxt;

    Vector3 _startPos;
    Vector3 _destination;

    RectTransform _rectTrans;

    float _curTime;
    float _time;
    void Awake()
    {
        _rectTrans = transform as RectTransform;
        TitleTxt.text = BaseRefDataSingleton<RefLanguageList, LanguageData>.Instance.Get(2083);
    }
    public void ActiveHand(bool active)
    {
        Hand.gameObject.SetActive(active);
    }
    public void SetTips(string tips)
    {
        // An empty or null tip hides the whole tip box.
        if (string.IsNullOrEmpty(tips))
        {
            TipsTxt.transform.parent.gameObject.SetActive(false);
            return;
        }

        // If a tip is already showing, the close animation plays first; disabling and re-enabling
        // the component restarts its open effect for the new text.
        if (TipsTxt.transform.parent.gameObject.activeSelf)
        {
            ActivateOnEnable boxColliderController = TipsTxt.GetComponent<ActivateOnEnable>();
            boxColliderController.CloseAnimation(new Callback(() =>
            {
                boxColliderController.enabled = false;
                boxColliderController.enabled = true;
                TipsTxt.transform.parent.gameObject.SetActive(true);
                TipsTxt.text = tips;
            }));
        }
        else
        {
            TipsTxt.text = tips;
            TipsTxt.transform.parent.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Starts the hand loop toward a world point converted to this overlay's space.
    /// </summary>
    public void GotoPos(Vector3 Pos3d)
    {
        ActiveHand(true);
        _time = 1.5f;

        Vector2 screenPoit = Camera.main.WorldToScreenPoint(Pos3d);

        if (_rectTrans == null)
        {
            _rectTrans = transform as RectTransform;
        }

        // If the conversion fails, the previous destination is kept.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_rectTrans, screenPoit, null, out Vector3 pos))
        {
            _destination = pos;
        }
        if (_rectTrans == null)
        {
            _rectTrans = transform as RectTransform;
        }

        // Start and destination come from the same screen point, so the hand does not travel
        // between them.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(_rectTrans, screenPoit, null, out Vector3 startpos))
        {
            _startPos = startpos;
        }
        Hand.color = new Color(1, 1, 1, 1);
    }

    void Update()
    {
        // A zero destination means no target has been set, so the hand is not animated.
        if (_destination != Vector3.zero)
        {
            _curTime += Time.deltaTime;
            Hand.transform.position = Vector3.Lerp(_startPos, _destination, _curTime / _time);

            if (_curTime >= _time)
            {

                // After the move the hand fades over 0.5 s: alpha = 1 - (t - 1.5) * 2, so it is 0
                // at t = 2.0.
                Hand.color = new Color(1, 1, 1, 1 - (_curTime - _time) * 2);
                if (_curTime >= _time + 0.5f)
                {
                    // The loop resets to the start, fully opaque, and repeats.
                    _curTime = 0;
                    Hand.color = new Color(1, 1, 1, 1);
                    Hand.transform.position = _startPos;
                }
            }
        }
    }
}
