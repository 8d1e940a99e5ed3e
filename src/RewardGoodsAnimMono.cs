using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardGoodsAnimMono : MonoBehaviour
{
    public List<Image> objs = new List<Image>();
    public float radius = 5f;
    public Vector2 step1TimeLimit = new Vector2(0.7f, 0.9f);
    public Vector2 step2TimeLimit = new Vector2(0.7f, 0.9f);
    private GameObject target;

    private System.Action oneItemCallback;
    private System.Action completeCallback;
    public bool AlphaDisappearAnim;
    private int itemCompleteCount;

    public void Trigger(Vector3 rootPos, Vector3 endPos, System.Action oneItemCallback, System.Action completeCallback, Vector3 initLocalPos, Vector3 randomPosOffset)
    {
        this.oneItemCallback = oneItemCallback;
        this.completeCallback = completeCallback;
        itemCompleteCount = 0;

        // An invalid vector marks "keep current position"; the same check applies to each item's
        // start offset.
        if (!CommonFunction.IsUnvalidVector3(rootPos))
        {
            transform.position = rootPos;
        }
        // Z is zeroed so the items stay in the canvas plane whatever the root's position is.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);

        for (int i = 0; i < objs.Count; i++)
        {
            if (!CommonFunction.IsUnvalidVector3(initLocalPos))
            {
                objs[i].transform.localPosition = initLocalPos;
            }

            if (AlphaDisappearAnim)
            {
                CanvasGroup cg = objs[i].GetComponent<CanvasGroup>();
                if (cg != null)
                {
                    cg.alpha = 1;
                }
            }

            RewardGoodsAnim anim = new RewardGoodsAnim();
            anim.startPos = objs[i].transform.position;
            anim.endPos = endPos;
            anim.step1TimeLimit = step1TimeLimit;
            anim.step2TimeLimit = step2TimeLimit;
            // Each item bursts to a random point within radius on x and y, shifted by the offset,
            // before flying to the end point.
            anim.randomPos = anim.startPos + (new Vector3(UnityEngine.Random.Range(-radius, radius), UnityEngine.Random.Range(-radius, radius), 0)) + randomPosOffset;
            anim.Trigger(objs[i], OnItemComplete, AlphaDisappearAnim);
        }
    }

    private int overCount;
    public void Destroy()
    {
        Destroy(gameObject);
    }

    public void OnPause()
    {
        for (int i = 0; i < objs.Count; i++)
        {
            if (objs[i] != null)
            {
                objs[i].transform.DOPause();
            }
        }
    }

    public void OnContinue()
    {
        for (int i = 0; i < objs.Count; i++)
        {
            if (objs[i] != null)
            {
                objs[i].transform.DOPlay();
            }
        }
    }

    private void OnItemComplete()
    {
        if (oneItemCallback != null)
        {
            oneItemCallback();
        }
        itemCompleteCount++;
        // The completion callback fires once, after the last item; Trigger resets the count so the
        // set can be reused.
        if (itemCompleteCount == objs.Count)
        {
            if (completeCallback != null)
            {
                completeCallback();
            }
        }
        // Items are hidden in list order by completion count, not necessarily the item that just
        // finished.
        objs[itemCompleteCount - 1].gameObject.SetActive(false);
    }
}
