using DG.Tweening;
using System;

[Serializable]
public class SkillConfigData
{
    public int ID;
    public string Mark;
    public int NameKey;
    public string Icon;
    public int Quality;
    public int CastCoin;
    public int Damage;
    public int Damage0;
    public float SkillRange;
    public bool IsPassive;
    public int Priority;
    public float AttackDistance;
    public string WikiAtkDisDefault;
    public float AttackDistanceMin;
    public float CD;
    public string SkillBuff;
    public string SelfSkillBuff;
    public string SkillTargetType;
    public float FlySpeed;
    public string AttackAniName;
    public string SkillCastObjName;
    public string SkillAttackObjName;
    public string SkillHitEffectObjName;
    public string PassiveType;
    public int Own;
    public int Ban;
    public int InitialLevel { get { return RefUpgradeConfigList.GetDefaultLv(Quality); } }

    /// <summary>
    /// Parsed on every read; throws if SkillTargetType is not a SkillDamageTarget name.
    /// </summary>
    public SkillDamageTarget DamageTarget
    {
        get
        {
            return (SkillDamageTarget)System.Enum.Parse(typeof(SkillDamageTarget), SkillTargetType);
        }
    }

    /// <summary>
    /// Only two all-player skills are held back: 10006 while health is above 70%, 10007 at full
    /// health. maxHp of 0 turns the ratio into NaN or infinity.
    /// </summary>
    public bool CanAutoUse(Unit unit)
    {
        if (DamageTarget == SkillDamageTarget.PlayerAll)
        {
            if (ID == 10006)
            {
                if (unit.UnitProperty.curHp / (float)unit.UnitProperty.maxHp > 0.7f)
                {
                    return false;
                }
            }
            if (ID == 10007)
            {
                if (unit.UnitProperty.curHp == unit.UnitProperty.maxHp)
                {
                    return false;
                }
            }
        }
        return true;
    }
}
