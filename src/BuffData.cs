using UnityEngine;

public class BuffData
{
    public BuffType buffType;
    public Unit fromUnit;
    public float buffTime;
    public float buffIttTime;
    public float buffMainValue;
    public DamageType damageType;
    /// <summary>
    /// Parsed from no field in GetBuffDatas.
    /// </summary>
    public string buffEffectName;
    public GameObject attackGo;
}
