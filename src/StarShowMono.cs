using DG.Tweening;
using Valnotia.Timer;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
public class StarShowMono : MonoBehaviour
{
    public static string ResName = "StarShowMono";
    /// <summary>
    /// Every fade tweens this group, and DOTween.Kill(cg) keys on it, so each new fade cancels the
    /// pending one.
    /// </summary>
    public CanvasGroup cg;
    public List<GameObject> stars;
    public TextMeshProUGUI txtName;
    private Unit belongU;
    private Vector3 heightOffset;
    private UnitGroupBase followGroup;
    private Vector3 tempPos;
    private bool isToIn = true;

    private RectTransform rectTransform;
    public RectTransform RectTransform
    {
        get
        {
            if (rectTransform == null)
            {
                rectTransform = transform as RectTransform;
            }
            return rectTransform;
        }
    }

    /// <summary>
    /// Follows the unit each frame; a one-frame-delayed reparent request is applied here after the
    /// position refresh.
    /// </summary>
    void Update()
    {
        RefreshPos();
        if (toIning)
        {
            SetParentToIn();
            toIning = false;
        }
    }

    /// <summary>
    /// Elements are pulled back under this object before recycling so the pooled instance carries
    /// its children with it.
    /// </summary>
    public void Destory()
    {
        belongU = null;
        followGroup = null;
        SetParentToIn();
        DG.Tweening.DOTween.Kill(cg,false);
        GamePool.Ins.RecycleGO(gameObject.name,transform);
    }

    void RefreshPos()
    {
        // A live unit takes priority; once it dies, the label falls back to the followed group, if
        // any.
        if (belongU && !belongU.Dead)
        {
            tempPos = CommonFunction.WorldPointToUIPoint(FightSceneUI.Ins.canvas, belongU.hpPoint.transform.position + heightOffset);
            transform.localPosition = tempPos;
        }
        else if (followGroup != null)
        {
            tempPos = CommonFunction.WorldPointToUIPoint(FightSceneUI.Ins.canvas, followGroup.transform.position + heightOffset);
            transform.localPosition = tempPos;
        }
    }

    public static StarShowMono Create(int count, Vector3 pos)
    {
        var mono = CommonFunction.InstantiateMono<StarShowMono>(ResName, FightSceneUI.Ins.StarUIRoot.transform);
        mono.Show(count, pos);
        mono.SetParentToOut();
        return mono;
    }

    public static StarShowMono Create(UnitGroupBase unitGroup,float duration = 3.5f,float fade = 0.5f)
    {
        var mono = CommonFunction.InstantiateMono<StarShowMono>(ResName, FightSceneUI.Ins.StarUIRoot.transform);
        mono.Show(unitGroup,duration,fade);
        mono.SetParentToOut();
        return mono;
    }

    public void Show(UnitGroupBase unitGroup,float duration,float fade)
    {
        enabled = true;
        followGroup = unitGroup;
        UpdateStarUI(unitGroup.Star);
        CommonFunction.SetTxt(txtName, unitGroup.MonsterData.LocalName);
        // Places the label at two thirds of the nav height, e.g. NavHeight 3 gives an offset of 2.
        heightOffset = new Vector3(0, 2 * (unitGroup.MonsterData.NavHeight / 3f), 0);
        RefreshPos();
        FadeIn(fade,duration);
    }

    public void Show(Unit u,int count)
    {
        enabled = true;
        belongU = u;
        heightOffset = new Vector3(0, 2 * (belongU.MonsterData.NavHeight / 3f), 0);
        UpdateStarUI(count);
        RefreshPos();
        FadeIn(0.5f, -1f);
    }

    public void Show(int count,Vector3 pos)
    {
        // A fixed-position display needs no per-frame follow, so Update is switched off.
        enabled = false;
        UpdateStarUI(count);
        transform.localPosition = CommonFunction.WorldPointToUIPoint(FightSceneUI.Ins.canvas, pos);
        FadeIn(0.5f,3.5f);
    }

    /// <summary>
    /// A delayOut of zero or less keeps the label visible after fading in; otherwise it fades out
    /// after delayOut seconds, over the same duration.
    /// </summary>
    public void FadeIn(float duration, float delayOut)
    {
        SetParentToIn();
        var alphaTargetCanvasGroup = cg;
        // Reset to transparent before showing so a recycled instance never flashes at its old
        // alpha.
        alphaTargetCanvasGroup.alpha = 0f;
        gameObject.SetActive(true);
        DG.Tweening.DOTween.Kill(alphaTargetCanvasGroup, false);
        alphaTargetCanvasGroup.DOFade(1f, duration).OnComplete(() =>
        {
            if (delayOut > 0)
            {
                alphaTargetCanvasGroup.DOFade(0f, duration).SetDelay(delayOut).OnComplete(OnFadeEnd);
            }
        });
    }

    public void FadeOut(float duration = 0.5f)
    {
        DG.Tweening.DOTween.Kill(cg, false);
        // The fade-out always waits an extra half second before it starts.
        cg.DOFade(0f, duration).SetDelay(0.5f).OnComplete(OnFadeEnd);
    }

    void OnFadeEnd()
    {
    }

    /// <summary>
    /// Stars past the list length are ignored; a count of zero hides them all. Positions are laid
    /// out only for 1 to 3 stars, spaced 47 apart and centred on zero.
    /// </summary>
    public void UpdateStarUI(int count)
    {
        for (int i = 0; i < stars.Count; i++)
        {
            if (i < count)
            {
                stars[i].SetActive(true);
            }
            else
            {
                stars[i].SetActive(false);
            }
        }
        if (count == 1)
        {
            stars[0].transform.localPosition = new Vector3(0, 0);
        }
        else if (count == 2)
        {
            stars[0].transform.localPosition = new Vector3(-23.5f, 0, 0);
            stars[1].transform.localPosition = new Vector3(23.5f, 0, 0);
        }
        else if (count == 3)
        {
            stars[0].transform.localPosition = new Vector3(-47, 0, 0);
            stars[1].transform.localPosition = new Vector3(0, 0, 0);
            stars[2].transform.localPosition = new Vector3(47, 0, 0);
        }
        // Kept so reparenting can re-run the layout with the last count.
        curCount = count;
    }

    int curCount;

    public List<Transform> elements;

    /// <summary>
    /// Moves the elements out to the shared star root; isToIn makes repeated calls no-ops until
    /// SetParentToIn runs.
    /// </summary>
    public void SetParentToOut()
    {
        if (!isToIn)
        {
            return;
        }
        // The position and layout are refreshed first so the elements leave from the current
        // screen spot.
        RefreshPos();
        UpdateStarUI(curCount);
        for (int i = 0; i < elements.Count; i++)
        {
            elements[i].SetParent(FightSceneUI.Ins.StarUIRoot.transform);
        }
        isToIn = false;
    }

    bool toIning;

    public void SetParentToInDelayOneFrame()
    {
        toIning = true;
    }
    
    /// <summary>
    /// The reverse of SetParentToOut; the star layout is reapplied because the local positions now
    /// refer to this transform.
    /// </summary>
    public void SetParentToIn()
    {
        if (isToIn)
        {
            return;
        }
        for (int i = 0; i < elements.Count; i++)
        {
            elements[i].SetParent(transform);
        }
        isToIn = true;
        UpdateStarUI(curCount);
    }

}
