using UnityEngine;
using System;
using DG.Tweening;

/// <summary>
/// Hook skill part: after shotTime seconds fires a pincer effect toward the target, drags the first
/// enemy it touches back to the shot point, then ends the skill.
/// </summary>
public class SkillPart_Hook : SkillPartBase
{
    protected Unit target;
    protected Unit pullTarget;
    protected float shotTime;
    protected float shotSpeed = 20;
    protected float maxLength = 7;
    protected float timing;
    protected bool shoted;
    protected GameObject fx;
    protected Vector3 offset;
    protected GameObject hideObj;
    protected Vector3 shotPointPos;
    protected bool pulling;

    public SkillPart_Hook(SkillGroupBase _belongGroup, SkillPartConditionBase condition, Unit target, float shotTime, GameObject hideObj) : base(_belongGroup, condition)
    {
        this.target = target;
        this.shotTime = shotTime;
        this.hideObj = hideObj;
    }
    public override void Start()
    {
        timing = 0;
        shoted = false;
        pulling = false;
    }

    public void Shot()
    {
        shoted = true;
        // The caster faces the target before the effect is spawned, so the effect's rotation set
        // below matches that facing.
        tv.BelongUnit.transform.LookAt(target.transform);

        fx = GameObject.Instantiate(Loader.Get<GameObject>("Prefab/Crab_Pliers"));
        fx.transform.SetParent(tv.BelongUnit.shotPoint);
        fx.transform.localPosition = Vector3.zero;
        fx.transform.localEulerAngles = Vector3.zero;
        // Only add the trigger if the prefab has none, so the callback is wired at most once per
        // effect.
        if (fx.GetComponent<TriggerMono>() == null)
        {
            var triggger = fx.AddComponent<TriggerMono>();
            triggger.OnTriggerEnterCallback = OnTriggerEnter;
            triggger.Init();
          
        }
        tv.BelongUnit.animator.SetBool("Pulled", false);
        // Detached from the shot point so the effect flies on its own and does not follow the
        // caster's animation.
        fx.transform.SetParent(null);
        fx.transform.localEulerAngles = tv.BelongUnit.transform.localEulerAngles;
        fx.transform.DOKill();
        // Travel time is fixed at maxLength / shotSpeed, 7 / 20 = 0.35 s, whatever the distance;
        // reaching the target without a hit pulls back empty.
        fx.transform.DOMove(target.transform.position, maxLength / shotSpeed).SetEase(Ease.Linear).OnComplete(() => { Pull(null); });
       
        if(hideObj!=null)
        {
            hideObj.SetActive(false);
        }
        // Recorded after detaching, so this is the world position the hook returns to.
        shotPointPos = fx.transform.position;
    }

    void OnTriggerEnter(Collider other)
    {
        // Ignore hits while returning and before firing, so only one unit is grabbed per shot.
        if (pulling)
            return;
        if (!shoted)
            return;
        var unit = other.GetComponent<Unit>();
        if (unit == null)
            return;
        // Units of the caster's own UnitType are never grabbed.
        if (unit.UnitType == tv.BelongUnit.UnitType)
            return;
        Pull(unit);
    }

    /// <summary>
    /// Called with null when the hook missed; it still returns to shotPointPos and ends the skill.
    /// </summary>
    void Pull(Unit pullTarget)
    {
        this.pullTarget = pullTarget;
        pulling = true;
        timing = 0;
        if (fx == null)
            return;
        offset = Vector3.zero;
        if (pullTarget != null)
        {
            // The grabbed unit keeps half its distance from the effect, so it trails the hook
            // instead of snapping onto it.
            offset = (pullTarget.transform.position - fx.transform.position) / 2;
        }
        fx.transform.DOKill();
        // Return time scales with distance: 3.5 units back at speed 20 takes 0.175 s.
        fx.transform.DOMove(shotPointPos, Vector3.Distance(fx.transform.position, shotPointPos) / shotSpeed).SetEase(Ease.Linear).OnComplete(OnPullComplete);
    }
    void PullLogic()
    {
        if (!pulling)
            return;
        if (pullTarget != null)
        {
          
            // Runs every frame while pulling, so the unit follows the tween rather than moving
            // itself.
            pullTarget.transform.position = fx.transform.position + offset;
        }
    }
    void OnPullComplete()
    {
        if(fx!=null)
        {
            GameObject.Destroy(fx.gameObject);
            fx = null;
        }
        pulling = false;
        // The skill end is broadcast only here, after the hook has come back.
        tv.Notify.broadcast(NotifyEvent.SkillEnd);
        tv.BelongUnit.animator.SetBool("Pulled", true);
        if (hideObj != null)
        {
            hideObj.SetActive(true);
        }
    }

    public override void Action()
    {
        if(!shoted)
        {
            timing += Time.deltaTime;
            // Strictly greater, so shotTime 0 still fires on the first Action frame.
            if(timing> shotTime)
            {
                Shot();
            }
        }
        PullLogic();
        
    }
    public override void End()
    {
        base.End();
    }
}
