using UnityEngine;
/// <summary>
/// Knockback: moves the unit backward from pushTimeDelay to pushTime after StartPush, then turns
/// the AI back on 0.5 s later.
/// </summary>
public class PushBehaviour
{
    private float pushTime = 0.25f;
    private float pushTimeDelay = 0.1f;
    private bool pushing = false;
    private float pushTiming = 0f;
    private float aiTiming = 0f;
    private bool enablingAI = false;
    private Unit unit;
    private float speed;

    public void Init(Unit unit, float speed)
    {
        this.unit = unit;
        this.speed = speed;
    }

    /// <summary>
    /// Example: StartPush(0.25, 0.1) moves the unit from 0.1 s to 0.25 s, about 0.15 s × speed
    /// units.
    /// </summary>
    public void StartPush(float pushTime, float pushTimeDelay)
    {
        this.pushTime = pushTime;
        this.pushTimeDelay = pushTimeDelay;
        this.pushing = true;
        this.pushTiming = 0f;
        this.enablingAI = false;
        // AI stays off for the push and the 0.5 s that follows.
        unit.AISystem.DisableAI();
    }

    public void PushLogic()
    {
        if (this.enablingAI)
        {
            this.aiTiming += Time.deltaTime;
            if (this.aiTiming >= 0.5f)
            {
                unit.AISystem.EnableAI();
                this.enablingAI = false;
            }
        }

        if (!this.pushing)
        {
            return;
        }
        this.pushTiming += Time.deltaTime;
        if (this.pushTiming <= this.pushTime && this.pushTiming >= this.pushTimeDelay)
        {
            // The unit moves opposite its facing, with speed given in units per second.
            unit.transform.position += -unit.transform.forward * this.speed * Time.deltaTime;
        }
        else if (this.pushTiming >= this.pushTime)
        {
            this.pushing = false;
            this.enablingAI = true;
            this.aiTiming = 0f;
        }
    }
}
