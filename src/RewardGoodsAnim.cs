using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flies an image from startPos to randomPos, then on to endPos, and can fade it out near the end.
/// Set the three positions before calling Trigger.
/// </summary>
public class RewardGoodsAnim
{
    public Vector2 step1TimeLimit=new Vector2(0.7f,0.9f);
    public Vector2 step2TimeLimit= new Vector2(0.7f, 0.9f);
    public Vector3 startPos;
    public Vector3 endPos;
    public Vector3 randomPos;
    Image obj;
    Action overCallback;
    bool alphaDisappearAnim;
    public void Trigger(Image obj,Action overCallback, bool alphaDisappearAnim)
    {
        this.obj = obj;
        this.alphaDisappearAnim = alphaDisappearAnim;
        this.overCallback = overCallback;
        Step1();
    }

    void Step1()
    {
        // Kills any tweens still running on the image's transform, so a second Trigger on the same image
        // restarts it and does not stack moves.
        obj.transform.DOKill();
        obj.gameObject.SetActive(true);
        obj.transform.position = startPos;
        obj.transform.DOMove(randomPos, UnityEngine.Random.Range(step1TimeLimit.x, step1TimeLimit.y)).SetEase(Ease.InOutQuad).OnComplete(Step2);
    }
    public void OnPause()
    {
        if (obj != null)
        {
            obj.transform.DOPause();
            CanvasGroup group = obj.GetComponent<CanvasGroup>();
            if (group != null) group.DOPause();
        }
    }
    public void OnContinue()
    {
        if (obj != null)
        {
            obj.transform.DOPlay();
            CanvasGroup group = obj.GetComponent<CanvasGroup>();
            if (group != null) group.DOPlay();
        }
    }
    void Step2()
    {
        obj.transform.DOKill();
        float time = UnityEngine.Random.Range(step2TimeLimit.x, step2TimeLimit.y);
        if (alphaDisappearAnim)
        {
            // The fade takes the last 40% of the move. For example, with time 0.8 the fade lasts
            // 0.32 and starts after 0.48.
            float fadeTime = time*0.4f;
            // This needs a CanvasGroup on the image's object. Without one, GetComponent returns
            // null and the fade is skipped.
            CanvasGroup group = obj.GetComponent<CanvasGroup>();
            if (group != null)
                group.DOFade(0, fadeTime).SetDelay(time- fadeTime).SetEase(Ease.InOutCubic);
        }
        obj.transform.DOMove(endPos, time).SetEase(Ease.InOutCubic).OnComplete(() =>
        {
            if(overCallback!=null)
            {
                overCallback();
            }
        });
    }
}
