/*
 * Charges a unit in timed stages. ComponentUpdate adds frame time to a clock, and each full second
 * advances a step, turning on one more effect for steps 1 to 3 and the thunder effect at step 4.
 * Resume hides every effect and clears the clock. It runs at construction, on death, when
 * notification 101 fires, and while unit state 2 or 4 is positive.
 */
using UnityEngine;

//蓄力 每1S 进入下一阶段 释放技能后重置
public class UnitComponent_Charge : UnitComponentBase
{
    Unit _unit;

    GameObject _step1Fx;
    GameObject _step2Fx;
    GameObject _step3Fx;
    GameObject _thunderFx;

    public float ChargeClock { get; private set; }

    const float stepTime = 1f;

    int _curStep;

    public const int ID = 6;

    public UnitComponent_Charge(Unit unit) : base(unit) {
        _unit = unit;
        // Registered once here; notification 101 resets the charge.
        unit.Notify.add(101, UseSkill);
        _step1Fx= CommonFunction.FindTransformInAllChild(unit.transform,"20028_001")?.gameObject;
        _step2Fx= CommonFunction.FindTransformInAllChild(unit.transform, "20028_002")?.gameObject;
        _step3Fx = CommonFunction.FindTransformInAllChild(unit.transform, "20028_003")?.gameObject;
        _thunderFx = CommonFunction.FindTransformInAllChild(unit.transform, "20028_004")?.gameObject;
        Resume();
    }

    public override float ComponentOnDeath()
    {
        Resume();
        return 0;
    }

    void UseSkill() {
        Resume();
    }

    public override void ComponentOnHit(int _damage,Unit fromU)
    {
        
    }

    public override void ComponentStart()
    {
        
    }

    public override void ComponentUpdate()
    {
        // Either positive state resets every frame, so no charge builds while it holds.
        if(_unit.UnitState[2]>0 || _unit.UnitState[4] > 0)
        {
            Resume();
            return;
        }
        // The clock stops once step 4 is reached, so ChargeClock stays at just over 4 seconds
        // until reset.
        if(_curStep < 4)
        {
            ChargeClock += Time.deltaTime;
        }       
        // Step n is reached once the clock passes n seconds; at 2.1 s with _curStep 1, 2.1 >= 2
        // advances to step 2. At most one step is taken per frame.
        if (ChargeClock>= stepTime * (_curStep+1))
        {
            _curStep++;
            PlayChargeFx(_curStep);
        }
    }
    void PlayChargeFx(int step) {
        switch (step)
        {
            // Steps above 4 do nothing; step 0 hides all four effects.
            default:
                return;
            case 0:
                _step1Fx.SetActive(false);
                _step2Fx.SetActive(false);
                _step3Fx.SetActive(false);
                _thunderFx.SetActive(false);
                break;
            case 1:
                _step1Fx.SetActive(true);
                break;
            case 2:
                _step2Fx.SetActive(true);
                break;
            case 3:
                _step3Fx.SetActive(true);
                break;
            case 4:
                _thunderFx.SetActive(true);
                break;
        }
    }

    void Resume() {
        _curStep = 0;
        PlayChargeFx(_curStep);
        ChargeClock = 0;
    }


}
