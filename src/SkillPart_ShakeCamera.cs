using UnityEngine;
using System;

/// <summary>
/// Shakes the camera once after a delay, then ends.
/// </summary>
public class SkillPart_ShakeCamera : SkillPartBase
{
    float _power;
    float _time;
    float _delay;
    public SkillPart_ShakeCamera(SkillGroupBase _belongGroup, SkillPartConditionBase condition, float power,float time,float delay = 0f) : base(_belongGroup, condition)
    {
        _power = power;
        _time = time;
        _delay = delay;
    }

  
    public override void Action()
    {
        // A delay of 0 or below shakes on the first Action frame.
        _delay -= Time.deltaTime;
        if(_delay<=0)
        {
            Shake();
            End();
        }
    }
    public override void Start() { }
    void Shake()
    {
        GameCamera.Instance.ShakeCamera(_power, _time);
    }
}
