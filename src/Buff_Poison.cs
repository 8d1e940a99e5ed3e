using UnityEngine;
using DG.Tweening;

public class Buff_Poison : BuffBase
{
    public Buff_Poison(Unit u, BuffData _buffData) : base(u, _buffData)
    {
        nowColor = new Color(1, 1, 1, 1);
        targetColor = SkinColor.Poison;
        timeCounter = 0;
    }

    private float timeCounter = 0;
    private float colorTimeCounter=0;
    private Tweener shaderColorTweener;
    private Color nowColor;//可用于动画的颜色值
    private Color targetColor;//改变的目标颜色值
	protected int lv;
	public void SetLv(int lv)
	{
		this.lv = lv;
	}
    public override void BuffStart()
    {
        // Leftover from colour pulsing. DoColor is never called, so the counter has no effect.
        colorTimeCounter = 0.1f;
    }

    public override void BuffAction()
    {
        //每个周期后给目标扣血,扣血间隔为buffIttTime,按持续时间/间隔时间 = 总周期计算得到伤害值
        //扣血部分为持续扣血部分
        timeCounter += Time.deltaTime;
        colorTimeCounter -= Time.deltaTime;
        if (colorTimeCounter <= 0)
        {
            colorTimeCounter += 0.5f;
        }
        // At most one tick per frame. The remainder carries over, so the average rate matches
        // buffIttTime. A buffIttTime of 0 or less ticks on every frame.
        if (timeCounter > buffData.buffIttTime)
        {
            timeCounter -= buffData.buffIttTime;
            Poison();
        }
    }

    public override void BuffEnd()
    {
        base.BuffEnd();
    }

    private void Poison()
    {
		int value = CommonFunction.GetPropertyValue((int)buffData.buffMainValue, lv, 1, 0.1f);
		belongUnit.OnDamage(value,null);
    }

    private void DoColor()
    {
        if (shaderColorTweener != null && shaderColorTweener.IsActive() && shaderColorTweener.IsPlaying())
        {
            shaderColorTweener.Kill();
            shaderColorTweener = null;
        }
        nowColor = new Color(1, 1, 1, 1);
        shaderColorTweener = DOTween.To(()=> nowColor, x => nowColor = x, targetColor, 0.15f).OnUpdate(() => {
            belongUnit.SetMaterialColor(nowColor, null);
        }).OnComplete(()=> {
            DOTween.To(() => nowColor, x => nowColor = x, Color.white, 0.15f).OnUpdate(() => {
                belongUnit.SetMaterialColor(nowColor, null);
            });
        });
    }
}
