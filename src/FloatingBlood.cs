using UnityEngine;
using DG.Tweening;
using System;
using TMPro;
using UnityEngine.UI;
using Valnotia.Timer;

/// <summary>
/// 单个飘蓝
/// </summary>
public class FloatingBlood:MonoBehaviour
{
    public CanvasGroup canvasGroup;
    public TextMeshProUGUI Txt;
    /// <summary>
    /// 当前时间状态(单位:秒)
    /// </summary>
    protected float timing;

    protected float showTime = 1.2f;
    protected Action<FloatingBlood> overCallback;

    protected int value;

    public Vector3 randomStartPos;
    public Vector3 randomEndPos;

    bool role;

    /// <summary>
    /// 给飘蓝设置值
    /// </summary>
    /// <param name="value"></param>
    public void SetData(int value,bool role, Action<FloatingBlood> overCallback)
    {
        this.role = role;
        this.timing = 0;
        this.overCallback = overCallback;
        this.value = value;
        Trigger();
    }
    /// <summary>
    /// 触发飘蓝
    /// </summary>
    public void Trigger()
    {
        // Zero or positive values are shown in green. A negative value shows its absolute value in
        // white when role is true and in red otherwise.
        if (value>=0)
        {
            Txt.text = Mathf.Abs(value).ToString();
            Txt.color = Color.green;
        }
        else
        {
            Txt.text = Mathf.Abs(value).ToString();
            if (role)
            {
                Txt.color = Color.white;
            }
            else
            {
                Txt.color = Color.red;
            }
        }
        //随机位置
        RandomPos();
        canvasGroup.alpha = 1;
        canvasGroup.DOFade(0, showTime);

        // Existing movement tweens are killed before the position is reset, so a reused object
        // does not keep drifting toward an old target.
        canvasGroup.transform.DOKill();
        canvasGroup.transform.localPosition = randomStartPos;
        
        canvasGroup.transform.DOLocalMove(randomEndPos, showTime).OnComplete(() =>
        {
            if (overCallback != null)
            {
                overCallback(this);
            }
        });
    }

    private void RandomPos()
    {
        // The start point is a random offset within ±20 on both axes around the anchor.
        randomStartPos = new Vector3(UnityEngine.Random.Range(-20f, 20f), UnityEngine.Random.Range(-20f, 20f), 0);
        randomEndPos = randomStartPos + new Vector3(UnityEngine.Random.Range(-10f, 10f), 100f + UnityEngine.Random.Range(-10f, 10f), 0);
    }
}
