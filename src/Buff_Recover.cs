/*
 * Heals the owning unit once when the buff starts and again after every buffIttTime seconds, while
 * its material color pulses toward the recover tint and back within each interval. BuffAction
 * drives both the tint and the heals from one timer, and each heal passes a negated damage value
 * to CalculateDamage.
 */
using DG.Tweening;
using UnityEngine;

public class Buff_Recover : BuffBase
{
    private float timeCounter;
    private Tweener shaderColorTweener;
    private Color nowColor;
    private Color targetColor;

    public Buff_Recover(Unit u, BuffData _buffData) : base(u, _buffData)
    {
        nowColor = new Color(1, 1, 1, 1);
        targetColor = SkinColor.Recover;
    }

    public override void BuffStart()
    {
        Add();
    }

    public override void BuffAction()
    {
        timeCounter += Time.deltaTime;
        // Each interval is split in half, e.g. a buffIttTime of 2 gives one second toward the tint
        // and one second back.
        float oneTime = buffData.buffIttTime / 2;
        if (timeCounter <= oneTime)
        {
            Color newColor = Color.Lerp(nowColor, targetColor, timeCounter / oneTime);
            belongUnit.SetMaterialColor(newColor);
        }
        else
        {
            Color newColor = Color.Lerp(targetColor, nowColor, (timeCounter - oneTime) / oneTime);
            belongUnit.SetMaterialColor(newColor);
        }

        if (timeCounter > buffData.buffIttTime)
        {
            // Subtracting the interval instead of zeroing the timer keeps the overshoot, so the
            // heals stay on schedule.
            timeCounter -= buffData.buffIttTime;
            Add();
        }
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
    }

    private void Add()
    {
        int damageAdd = -FightTools.GetDamage(buffData.damageType, buffData.fromUnit, belongUnit,
            CommonFunction.GetPropertyValue(buffData.buffMainValue, belongUnit.FightUnit.Level,
                belongUnit.FightUnit.Star, 0.1f));
        belongUnit.CalculateDamage(damageAdd);
    }
}
