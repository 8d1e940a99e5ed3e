using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A variant that follows a bare transform and takes its monster data from the reference table by
/// id.
/// </summary>
public class StarShowMono2 : MonoBehaviour
{
    /// <summary>
    /// Shares the pool resource name with StarShowMono, so both load the same prefab.
    /// </summary>
    public static string ResName = "StarShowMono";
    public CanvasGroup NameCG;
    public TextMeshProUGUI TxtName;
    public List<GameObject> stars;
    protected MonsterData monsterData;
    protected Transform bindTrans;
    protected int starCount;

    protected Vector3 initPos;
    protected float heightOffset;

    public static StarShowMono2 Create(Transform bindTrans, int monsterId,int starCount, Vector3 initPos, float heightOffset)
    {
        var mono = CommonFunction.InstantiateMono<StarShowMono2>(ResName, FightSceneUI.Ins.StarUIRoot.transform);
        mono.SetData(bindTrans, monsterId, starCount, initPos, heightOffset);
        mono.HideNameRoot();
        return mono;
    }

    public void SetData(Transform bindTrans,int monsterId, int starCount, Vector3 initPos,float heightOffset)
    {
        this.bindTrans = bindTrans;
        this.starCount = starCount;
        this.initPos = initPos;
        this.heightOffset = heightOffset;
        // The id is looked up here, so the name text in UpdateUI depends on it resolving to an
        // entry.
        monsterData = BaseRefDataSingleton<RefMonsterList, MonsterData>.Instance.Get(monsterId);
        UpdateUI();
    }

    public void Update()
    {
        if (this.bindTrans != null)
        {
            // heightOffset is a world-space lift applied before projecting to the canvas.
            transform.localPosition = CommonFunction.WorldPointToUIPoint(FightSceneUI.Ins.canvas, this.bindTrans.position + new Vector3(0, heightOffset, 0));
        }
    }

    public void UpdateUI()
    {
        TxtName.text = monsterData.LocalName;
        UpdateStarUI(starCount);
        // Without a bound transform the label is placed once at initPos and stays there.
        if (this.bindTrans == null)
        {
            transform.localPosition = CommonFunction.WorldPointToUIPoint(FightSceneUI.Ins.canvas, this.initPos + new Vector3(0, heightOffset, 0));
        }
        else
        {
            Update();
        }
    }

    /// <summary>
    /// Same layout as StarShowMono: stars 47 apart and centred, positioned only for counts 1 to 3.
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
    }

    public void Destory()
    {
        DOTween.Kill(NameCG, false);
        GamePool.Ins.RecycleGO(gameObject.name, transform);
    }

    public void ShowNameRoot()
    {
        // Kills any running fade so it cannot hide the name right after it is shown.
        NameCG.DOKill(false);
        NameCG.alpha = 1;
        NameCG.gameObject.SetActive(true);
    }

    public void PlayNameRoot()
    {
        NameCG.DOKill(false);
        NameCG.alpha = 1;
        NameCG.gameObject.SetActive(true);
        // Shows at full alpha, then fades out over one second and deactivates the name root.
        NameCG.DOFade(0, 1f).OnComplete(HideNameRoot);
    }

    public void HideNameRoot()
    {
        NameCG.gameObject.SetActive(false);
    }
}
