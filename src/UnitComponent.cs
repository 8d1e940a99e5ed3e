/*
 * Defines pluggable behaviour components for a combat unit and a factory that builds them from
 * parallel ID and parameter arrays. Each component keeps its owning unit and receives its
 * parameter string through SetData. It exposes start, update, hit and death hooks, a
 * damage-takeover flag and a per-skill condition.
 */
using UnityEngine;

public abstract class UnitComponentBase
{
    public UnitComponentBase(Unit u) {
        belongUnit = u;
    }

    protected Unit belongUnit;

    /// <summary>
    /// Raw text passed to SetData; nothing in the base parses it.
    /// </summary>
    protected string param;

    public virtual void SetData(string param) {
        this.param = param;
    }

    public abstract void ComponentStart();

    public abstract void ComponentUpdate();

    public abstract void ComponentOnHit(int damage, Unit fromU);

    /// <summary>
    /// The base returns 0; for example, the delay-death component overrides this to return 1.
    /// </summary>
    public virtual float ComponentOnDeath() { return 0f; }

    public bool TakeOverDamageCalculate { get; protected set; }

    /// <summary>
    /// By default every skill ID is allowed.
    /// </summary>
    public virtual bool SkillCondition(int skillid) { return true; }

}

public class UnitComponentManager : BaseSingleton<UnitComponentManager>
{
    /// <summary>
    /// comIDs and comParams are matched by index, so comParams needs at least as many entries as
    /// comIDs. An ID outside 1 to 7 is skipped, and a non-numeric ID throws.
    /// </summary>
    public System.Collections.Generic.List<UnitComponentBase> GetComs(Unit u, string[] comIDs, string[] comParams)
    {
        System.Collections.Generic.List<UnitComponentBase> coms = new System.Collections.Generic.List<UnitComponentBase>();

        for (int i = 0; i < comIDs.Length; i++)
        {
            UnitComponentBase comUnit = null;
            int comId = int.Parse(comIDs[i]);
            string comParam = comParams[i];
            switch (comId)
            {
                case 1:
                    comUnit = new UnitComponent_WeaponEnable(u);
                    break;
                case 2:
                    comUnit = new UnitComponent_ShieldMan(u);
                    break;
                case 3:
                    comUnit = new UnitComponent_SummonLimit(u);
                    break;
                case 4:
                    comUnit = new UnitComponent_DelayDeathCheck(u);
                    break;
                case 5:
                    comUnit = new UnitComponent_UnFightStateRecoverHp(u);
                    break;
                case 6:
                    comUnit = new UnitComponent_Charge(u);
                    break;
                case 7:
                    comUnit = new UnitComponent_ThunderReflected(u);
                    break;
            }
            if (comUnit != null)
            {
                // SetData runs after construction, so constructors never see the parameter.
                comUnit.SetData(comParam);
                coms.Add(comUnit);
            }
        }
        return coms;
    }


}
