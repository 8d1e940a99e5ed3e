/*
 * Shows the unit's child transform tagged "Weapon" when the component starts and hides it on
 * death.
 */
using UnityEngine;

/// <summary>
/// 武器显隐
/// </summary>
public class UnitComponent_WeaponEnable : UnitComponentBase
{
    public const int ID = 1;

    Transform tar;

    public UnitComponent_WeaponEnable(Unit unit):base(unit)
    {

    }

    public override float ComponentOnDeath()
    {
        Find();
        if (tar != null)
        {
            tar.gameObject.SetActive(false);
        }
        return 0f;
    }

    public override void ComponentOnHit(int _damage, Unit fromU)
    {

    }

    public override void ComponentStart()
    {
        Find();
        if (tar != null)
        {
            tar.gameObject.SetActive(true);
        }
    }

    public override void ComponentUpdate()
    {
        
    }

    void Find()
    {
        // The lookup result is cached. A failed search leaves tar null, so the next call searches
        // again.
        if (tar == null)
        {
            tar = CommonFunction.FindTransformInAllChildWithTag(belongUnit.transform, "Weapon");
        }
    }
}
