/*
 * Draws a planned route as numbered arrow segments taken from two pooled prefabs, green for the
 * first steps and red for the rest. Play builds every segment hidden, then Show reveals them at
 * once or after a delay through TimerManager. Stop and OnDestroy cancel a pending timer, and Clear
 * returns the segments to their pools.
 */
using DG.Tweening;
using Valnotia.Timer;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class RoleWalkLine : MonoBehaviour
{
    public GameObject CircleRoot;
    public TextMeshPro Text;

    /// <summary>
    /// Setting world euler angles lays the number flat, undoing the tilt the parent segment got
    /// from LookAt.
    /// </summary>
    public void Play(int count)
    {
        Text.text = count.ToString();
        Text.transform.eulerAngles = new Vector3(90, 0, 0);
    }
}

public class RoleWalkLineMono : MonoBehaviour
{
    public GameObject LineGreenPref;

    public GameObject LineRedPref;

    private GameobjectPool greenPool;

    private GameobjectPool redPool;

    private List<GameObject> aliveGreens = new List<GameObject>();

    private List<GameObject> aliveReds = new List<GameObject>();

    protected List<Vector3> poss;

    protected int remindCount;

    protected bool playing  =false;

    private bool inited;
    void Awake()
    {
        Init();
    }
    public void Init()
    {
        if(inited)
        {
            return;
        }
        this.LineGreenPref.SetActive(false);
        this.LineRedPref.SetActive(false);
        greenPool = new GameobjectPool(this.LineGreenPref);
        redPool = new GameobjectPool(this.LineRedPref);
        inited = true;
    }

    protected int index;

    protected long timerIndex = 0;

    /// <summary>
    /// Ignored while a route is showing, so callers must call Stop before redrawing. The list is
    /// kept by reference, and PlayNext consumes it down to its last point.
    /// </summary>
    public void Play(List<Vector3> poss, int remindCount, float showDelay)
    {
        Init();
        if(playing)
        {
            return;
        }
        Clear();
        this.poss = poss;
        this.remindCount = remindCount;
        index = 0;
        this.PlayNext();
        playing = true;
        // A delayed Show still pending from an earlier run is cancelled before a new one is
        // scheduled.
        if (timerIndex > 0)
        {
            TimerManager.Instance.Stop(timerIndex);
            timerIndex = 0;
        }
        if(showDelay == 0)
        {
            Show();
        }
        else
        {
            timerIndex = TimerManager.Instance.Excute(showDelay, Show);
        }
    }

    public void Show()
    {
        for (int i = 0; i < aliveGreens.Count; i++)
        {
            aliveGreens[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < aliveReds.Count; i++)
        {
            aliveReds[i].gameObject.SetActive(true);
        }
    }

    public void Stop(bool fade = false)
    {
        if(!playing)
        {
            return;
        }
        Clear();
        playing = false;
        if (timerIndex > 0)
        {
            TimerManager.Instance.Stop(timerIndex);
            timerIndex = 0;
        }
    }

    /// <summary>
    /// Recursively turns each pair of consecutive points into one segment, so n points give n-1
    /// segments numbered from 1. Example: 4 points with remindCount 2 give green segments 1 and 2,
    /// then red segment 3. Fewer than two points draw nothing.
    /// </summary>
    public void PlayNext()
    {
        if(poss.Count <= 0)
        {
            return;
        }
        if (poss.Count <= 1)
        {
            return;
        }
        Vector3 cur = poss[0];
        Vector3 next = poss[1];
        poss.RemoveAt(0);
        index++;
        this.PlayOne(cur, next, remindCount > 0);
        if(remindCount > 0)
        {
            remindCount--;
        }
        PlayNext();
    }
    public void PlayOne(Vector3 cur, Vector3 next, bool green)
    {
        GameObject obj = null;
        if(green)
        {
            obj = greenPool.GetObject();
            aliveGreens.Add(obj);
        }
        else
        {
            obj = redPool.GetObject();
            aliveReds.Add(obj);
        }
        obj.transform.SetParent(this.transform);

        // Segments start hidden so nothing appears before Show runs.
        obj.gameObject.SetActive(false);
        obj.transform.position = cur;
        obj.transform.LookAt(next);
        obj.GetComponent<RoleWalkLine>().Play(index);
    }
    /// <summary>
    /// Null entries, such as objects already destroyed, are skipped instead of being pooled.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < aliveGreens.Count; i++)
        {
            if (aliveGreens[i] != null)
                greenPool.AddPool(aliveGreens[i]);
        }
        aliveGreens.Clear();
        for (int i = 0; i < aliveReds.Count; i++)
        {
            if (aliveReds[i] != null)
                redPool.AddPool(aliveReds[i]);
        }
        aliveReds.Clear();
    }

    void Update()
    {
        Input.GetMouseButtonUp(0);
    }

    private void OnDestroy()
    {
        if(timerIndex > 0)
        {
            TimerManager.Instance.Stop(timerIndex);
            timerIndex = 0;
        }
    }
}
