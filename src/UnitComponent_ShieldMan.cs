/*
 * Gives a unit a shield that takes damage before the unit does, with its capacity computed from
 * the component's parameter, the unit's level and its star. SetData fills the capacity, and
 * ComponentStart finds the renderer of the shield the unit wears. Each hit then goes through
 * ComponentOnHit, which drains the shield first. When the capacity runs out, DropShield hides the
 * worn shield and spawns a pooled copy that fades out and goes back to the pool on timers.
 */
using DG.Tweening;
using UnityEngine;

public class UnitComponent_ShieldMan : UnitComponentBase
{
    public const int ID = 2;

    Renderer shieldGo;

    /// <summary>
    /// 盾血量
    /// </summary>
    float shieldHealth;
    /// <summary>
    /// 当前盾血量
    /// </summary>
    float curShieldHealth;

    public UnitComponent_ShieldMan(Unit unit):base(unit)
    {
        // Set here because ComponentOnHit does the damage bookkeeping itself, passing hits to
        // CalculateDamage once the shield is gone.
        TakeOverDamageCalculate = true;
    }

    public override void SetData(string param)
    {
        base.SetData(param);
        //读取护盾吸伤值
        shieldHealth = CommonFunction.GetPropertyValue(int.Parse(this.param),belongUnit.unitProperty.FightUnit.Level, belongUnit.unitProperty.FightUnit.Star, 0.1f);
        curShieldHealth = shieldHealth;
    }

    public override void ComponentOnHit(int _damage, Unit fromU)
    {
        //判断当前有无盾
        if(curShieldHealth <= 0)
        {
            belongUnit.CalculateDamage(_damage);
        }
        else
        {
            // Example: with a capacity of 100, a hit of 30 leaves 70. A later hit of 80 drops it
            // to -10, which is clamped to 0 and drops the shield, and those extra 10 points never
            // reach the unit. Every hit after that goes to CalculateDamage.
            curShieldHealth -= _damage;
            if(curShieldHealth <= 0)
            {
                curShieldHealth = 0;
                DropShield();
            }
            else
            {
                // The shield renderer flashes only while the shield still holds.
                belongUnit.PlayHitColor(new Renderer[] { shieldGo });
            }
        }
    }

    /// <summary>
    /// 盾掉落
    /// </summary>
    public void DropShield()
    {
        if(shieldGo == null)
        {
            return;
        }

        shieldGo.gameObject.SetActive(false);

        GameObject shield = GamePool.Ins.GetGO("20002", true, GamePool.PoolType.Prefab);
        shield.transform.localScale = Vector3.one * 0.8f;
        shield.transform.position = belongUnit.transform.position;
        shield.transform.rotation = Quaternion.LookRotation(-belongUnit.transform.right);

        Material mainM = null;
        Material tempFadeM = null;

        switch (belongUnit.UnitType)
        {
            case UnitType.Player:
                mainM = SingletonManager.Ins.resSO.allyMaterial;
                tempFadeM = SingletonManager.Ins.resSO.allyMaterial_Fade;
                break;
            case UnitType.Enemy:
            case UnitType.ThirdSide:
                mainM = SingletonManager.Ins.resSO.enemyMaterial;
                tempFadeM = SingletonManager.Ins.resSO.enemyMaterial_Fade;
                break;
        }

        Renderer[] mesh = shield.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < mesh.Length; i++)
        {
            mesh[i].material = mainM;
            mesh[i].material.color = new Color(1, 1, 1, 1);
        }

        // At 3.5 s the copies switch to the fade material and tween alpha to 0 over 0.5 s, so the
        // fade ends just as the 4 s timer recycles the object.
        TimerSystem.Inst.AddTimer(3500, delegate () {
            for (int i = 0; i < mesh.Length; i++)
            {
                mesh[i].material = tempFadeM;
                mesh[i].material.DOColor(new Color(1, 1, 1, 0), 0.5f);
            }
        });

        TimerSystem.Inst.AddTimer(4000, delegate () {
            if (shield != null)
                GamePool.Ins.RecycleGO(shield.name, shield.transform);
        });
    }

    public override void ComponentStart()
    {
        GameObject shield = belongUnit.Shield.gameObject;
        if(shield != null)
        {
            shieldGo = shield.GetComponent<Renderer>();
        }
    }

    public override void ComponentUpdate()
    {

    }
}
