using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Round clock: fill and pointer sweep from empty to full over the given time, then the widget
/// punches and returns itself to the pool.
/// </summary>
public class ClockItem : MonoBehaviour
{
    public UnityEngine.UI.Image bg360img;
    public Transform pointer360;
    float counterMax;
    float counter;
    public Color playerColor;
    public Color enemyColor;
    /// <summary>
    /// Kills any running punch tween so an earlier completion cannot recycle a clock that is
    /// reused.
    /// </summary>
    public void ClockStart(float _time, UnitType belongSide)
    {
        counterMax = _time;
        counter = _time;
        pointer360.rotation = Quaternion.identity;
        bg360img.fillAmount = 0;
        if (belongSide == UnitType.Player)
        {
            bg360img.color = playerColor;
        }
        else
        {
            bg360img.color = enemyColor;
        }
        if (tweener != null)
        {
            if (tweener.IsPlaying())
            {
                tweener.Kill(false);
            }
            tweener = null;
        }
    }
    private void Update()
    {
        if (counter > 0)
        {
            counter -= Time.deltaTime;
            // Clamped to 0 so the final fill is exactly 1 and the tween starts only once.
            if(counter <= 0)
            {
                counter = 0;
                tweener = transform.DOPunchScale(Vector3.one * 0.5f, 0.5f, 10, 1).OnComplete(() =>
                {
                    //被回收
                    GamePool.Ins.RecycleGO(gameObject.name, transform);
                });
            }
            // Fraction elapsed, e.g. 3 s left of 10 gives 0.7 and a 252 degree pointer. A _time of
            // 0 never enters this block.
            float fillAmount = (counterMax - counter) / counterMax;
            bg360img.fillAmount = fillAmount;
            pointer360.rotation = Quaternion.Euler(0, 180, 360 * fillAmount);
        }
    }
    Tweener tweener;
}
